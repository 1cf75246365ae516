namespace GarnovoCommon.Model
{
    /// <summary>
    /// Sprawdza w serwisie Garnovo.pl konto zapisane w konfiguracji
    /// </summary>
    public class LoginDataProvider
    {
        private readonly CommonDataProvider _commonDataProvider;

        public LoginDataProvider(CommonDataProvider commonDataProvider)
        {
            _commonDataProvider = commonDataProvider;
        }

        /// <summary>
        /// The service knows the account when it gives its client number; a refused account
        /// throws GarnovoServiceError.
        /// </summary>
        public void ValidateLoginCredentials()
        {
            int clientId = new ClientDataProvider(_commonDataProvider).ClientId;
        }
    }
}
