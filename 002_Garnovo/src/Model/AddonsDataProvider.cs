/*
 * Fetches the addon list for a symbol and a client id from the addons web service without
 * blocking, and reports the result through AddonsDownloadCompleted. DownloadAddonsList starts the
 * request. The completion handler parses the JSON, checks it with the base-class error check, and
 * turns each entry of "addons" into an AddonData. It then raises the event with either the list or
 * an AddonsDataProviderException, never both.
 */
using System;
using System.Net;
using System.Linq;
using System.Windows;
using Garnovo.Model.Exceptions;
using GarnovoCommon.Model;
using GarnovoCommon.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garnovo.Model
{
    class AddonsDataProvider : GarnovoDataProvider
    {
        public event EventHandler<AddonsDataProviderEventArgs> AddonsDownloadCompleted;

        public void DownloadAddonsList(string symbol, string clientId)
        {
            try
            {
                using(WebClient webClient = new WebClient())
                {
                    string requestUrl = Resources.GarnovoAddonsService + "?symbol=" + symbol + "&client_id=" + clientId;

                    webClient.DownloadStringCompleted += GetAddonsListFromJsonResponse;
                    webClient.DownloadStringAsync(new Uri(requestUrl));
                }
            }
            catch(Exception e)
            {
                // Failures while starting the request reach the caller directly. Later failures
                // arrive only through the event.
                throw new ProductsDataProviderException("Wystąpił błąd podczas pobierania opcji dla przesyłki.", e);
            }
        }

        private void GetAddonsListFromJsonResponse(object sender, DownloadStringCompletedEventArgs args)
        {
            try
            {
                // Result throws if the download failed or was cancelled, so network errors also
                // end up in the catch below.
                var jsonResponse = JObject.Parse(args.Result);

                ThrowExceptionIfResponseHasErrors(jsonResponse);

                // A response without "addons" throws here and is reported as a failure.
                var items = jsonResponse["addons"].Children().ToList();
                var addons = items.Select(jsonAddon => JsonConvert.DeserializeObject<AddonData>(jsonAddon.ToString())).ToList();

                var addonsArgs = new AddonsDataProviderEventArgs(addons, null);
                RaiseAddonsDownloadCompleted(addonsArgs);
            }
            catch(Exception e)
            {
                var exception = new AddonsDataProviderException("Wystąpił błąd podczas pobierania opcji dla przesyłki.", e);
                var addonsArgs = new AddonsDataProviderEventArgs(null, exception);
                RaiseAddonsDownloadCompleted(addonsArgs);
            }
        }

        private void RaiseAddonsDownloadCompleted(AddonsDataProviderEventArgs args)
        {
            // Copied to a local so that an unsubscribe between the check and the call cannot null
            // it.
            var handler = AddonsDownloadCompleted;
            if(handler != null)
                handler(this, args);
        }
    }
}
