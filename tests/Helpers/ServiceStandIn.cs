using GarnovoService;

namespace Tests.Helpers
{
    /// <summary>
    /// Starts the Garnovo.pl stand-in in this process once, on the address the resources name.
    /// </summary>
    public static class ServiceStandIn
    {
        public const string Login = "firma-testowa";
        public const string Password = "Haslo123";
        public const string ApiKey = "KLUCZ-API-TESTOWY";
        public const int ClientId = 1001;

        private static readonly object _lock = new object();
        private static Service _service;

        public static void EnsureStarted()
        {
            lock (_lock)
            {
                if (_service == null)
                {
                    _service = new Service(Program.DefaultPrefix);
                    _service.Start();
                }
            }
        }
    }
}
