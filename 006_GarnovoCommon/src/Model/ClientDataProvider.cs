using System.Collections.Specialized;
using System.Net;
using System.Text;
using GarnovoCommon.Properties;
using Newtonsoft.Json.Linq;

namespace GarnovoCommon.Model
{
    /// <summary>
    /// Numer klienta Garnovo.pl dla konta zapisanego w konfiguracji
    /// </summary>
    public class ClientDataProvider : GarnovoDataProvider
    {
        private readonly CommonDataProvider _commonDataProvider;
        private int? _clientId;

        public ClientDataProvider(CommonDataProvider commonDataProvider)
        {
            _commonDataProvider = commonDataProvider;
        }

        /// <summary>
        /// Asked from the service on first read with the saved login, password and API key, then
        /// kept; a refused account throws GarnovoServiceError.
        /// </summary>
        public int ClientId
        {
            get
            {
                if (_clientId == null)
                {
                    _clientId = DownloadClientId();
                }
                return _clientId.Value;
            }
        }

        private int DownloadClientId()
        {
            using (var client = new WebClient())
            {
                var parameters = new NameValueCollection();
                parameters["login"] = _commonDataProvider.Config.Login;
                parameters["password"] = _commonDataProvider.Config.Password;
                parameters["apikey"] = _commonDataProvider.Config.ApiKey;

                byte[] response = client.UploadValues(Resources.GarnovoClientService, "POST", parameters);
                JObject json = JObject.Parse(Encoding.UTF8.GetString(response));

                ThrowExceptionIfResponseHasErrors(json);

                return (int)json["client_id"];
            }
        }
    }
}
