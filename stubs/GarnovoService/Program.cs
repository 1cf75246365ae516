// Stand-in for the Garnovo.pl courier service, which can't be reached here: a small HTTP server
// on http://localhost:8095/ that answers the calls the add-on makes (client, products, addons,
// shipment, the test shipment and the registration page), computing each answer from the request.
// Accounts are read from accounts.json beside it. Nothing is kept beyond the run.
using System;

namespace GarnovoService
{
    public static class Program
    {
        public const string DefaultPrefix = "http://localhost:8095/";

        public static void Main(string[] args)
        {
            var service = new Service(args.Length > 0 ? args[0] : DefaultPrefix);
            service.Start();
            Console.WriteLine("Zastępnik serwisu Garnovo.pl nasłuchuje na " + service.Prefix + " (Enter kończy).");
            Console.ReadLine();
            service.Stop();
        }
    }
}
