/*
 * Runs the product, addon and shipment providers against the service that ServiceStandIn starts in
 * this process, and checks the XML that XmlCreator builds for a shipment. Price and Addons
 * subscribe to a provider's completion event and block in WaitFor until it fires, so each download
 * reads as a plain call. A refusal from the service arrives in the event arguments as a provider
 * exception wrapping GarnovoServiceError, with the data left null. GenerateWaybillNumber is called
 * directly and throws instead. CreateOrder supplies the order that the XML and shipment tests
 * share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Garnovo.Model;
using Garnovo.Model.Exceptions;
using GarnovoCommon.Model.Exceptions;
using Tests.Helpers;
using Xunit;

namespace Tests.Garnovo
{
    /// <summary>
    /// Pricing, addons and sending, against the Garnovo.pl stand-in.
    /// </summary>
    public class ServiceProvidersTests
    {
        public ServiceProvidersTests()
        {
            // Every test instance makes this call, but EnsureStarted creates and starts the
            // service only while none exists.
            ServiceStandIn.EnsureStarted();
        }

        /// <summary>
        /// start receives a callback that stores the event arguments and sets the signal. The test
        /// fails if no callback comes within 20 seconds.
        /// </summary>
        private static T WaitFor<T>(Action<Action<T>> start) where T : class
        {
            T result = null;
            using (var done = new ManualResetEventSlim())
            {
                start(args => { result = args; done.Set(); });
                Assert.True(done.Wait(TimeSpan.FromSeconds(20)));
            }
            return result;
        }

        private static ProductsDataProviderEventArgs Price(string clientId, string export)
        {
            var provider = new ProductsDataProvider();
            return WaitFor<ProductsDataProviderEventArgs>(report =>
            {
                // The handler is attached before the download starts, so a completion raised
                // before DownloadProductsList returns is still caught.
                provider.ProductsDownloadCompleted += (sender, args) => report(args);
                // Every field is passed as text, and the weight uses a decimal comma.
                provider.DownloadProductsList(new ProductsDataProviderParams
                {
                    Weight = "2,5", Lenght = "30", Width = "20", Height = "10",
                    ClientId = clientId, Count = "2", Delivery = "31100", Export = export, Import = "PL"
                });
            });
        }

        [Fact]
        public void ProductsComeFromTheServiceOrAsTheRefusal()
        {
            // A domestic quote gives three products in the order the service lists them. The net
            // price stays text with a decimal point, while FuelPrice is a decimal.
            var domestic = Price(ServiceStandIn.ClientId.ToString(), "PL");
            Assert.Null(domestic.DataProviderException);
            Assert.Equal(new[] { "DPD_CLASSIC", "UPS_STANDARD", "INPOST_KURIER" }, domestic.Products.Select(p => p.Symbol));
            Assert.Equal("34.50", domestic.Products[0].Price_net);
            Assert.Equal(4.14m, domestic.Products[0].FuelPrice);

            var abroad = Price(ServiceStandIn.ClientId.ToString(), "DE");
            // Shipping abroad drops the third product.
            Assert.Equal(new[] { "DPD_CLASSIC", "UPS_STANDARD" }, abroad.Products.Select(p => p.Symbol));

            // The service does not know client "9", so Products stays null and the inner exception
            // carries the service's message.
            var refused = Price("9", "PL");
            Assert.Null(refused.Products);
            Assert.IsType<ProductsDataProviderException>(refused.DataProviderException);
            Assert.Equal("Nieznany klient.", Assert.IsType<GarnovoServiceError>(refused.DataProviderException.InnerException).Message);
        }

        private static AddonsDataProviderEventArgs Addons(string symbol)
        {
            var provider = new AddonsDataProvider();
            return WaitFor<AddonsDataProviderEventArgs>(report =>
            {
                provider.AddonsDownloadCompleted += (sender, args) => report(args);
                provider.DownloadAddonsList(symbol, ServiceStandIn.ClientId.ToString());
            });
        }

        [Fact]
        public void AddonsComeFromTheServiceOrAsTheRefusal()
        {
            var addons = Addons("DPD_CLASSIC");
            Assert.Null(addons.DataProviderException);
            // Addon prices are floats, and an addon may cost 0.
            Assert.Contains(addons.Addons, addon => addon.Kategoria == "COD" && addon.Cena == 5f);
            Assert.Contains(addons.Addons, addon => addon.Kategoria == "UBEZPIECZENIE" && addon.Cena == 0f);

            var refused = Addons("NIEZNANA");
            Assert.Null(refused.Addons);
            Assert.IsType<AddonsDataProviderException>(refused.DataProviderException);
            Assert.IsType<GarnovoServiceError>(refused.DataProviderException.InnerException);
        }

        private static Order CreateOrder()
        {
            return new Order
            {
                SentDate = "15.12.2026", ProductSymbol = "UPS_STANDARD", AddonsSymbol = new List<string> { "UPS_STANDARD_COD", "UPS_STANDARD_UB1" },
                CodAmount = "120", CodAccount = "11 2222", PaymentType = "PRZELEW", Content = "Książki",
                Length = "30", Width = "20", Height = "10", Weight = "2,5", NumberOfParcels = "1",
                SenderName = "Sklep", ReceiverName = "Jan Kowalski", ReceiverCountry = "PL"
            };
        }

        [Fact]
        public void XmlCreatorBuildsTheDocumentTheServiceReads()
        {
            var document = XDocument.Parse(new XmlCreator(CreateOrder(), "login", "haslo", "klucz").CreateXml());

            // The order of the root's children and of the order's children is checked exactly, so
            // moving an element in XmlCreator fails this test.
            Assert.Equal(new[] { "login", "password", "apikey", "order_method", "order_source", "orders" },
                document.Root.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("klucz", (string)document.Root.Element("apikey"));
            var order = document.Root.Element("orders").Element("order");
            Assert.Equal(new[] { "sent_date", "base_service", "additional_services", "cod_amount", "cod_account", "insurance_amount",
                "declared_value", "payment_type", "content", "length", "width", "height", "weight", "number_of_parcels", "comments", "sender", "receiver" },
                order.Elements().Select(e => e.Name.LocalName));
            // Each addon symbol becomes one additional_service element, in list order.
            Assert.Equal(new[] { "UPS_STANDARD_COD", "UPS_STANDARD_UB1" }, order.Element("additional_services").Elements("additional_service").Select(e => e.Value));
            Assert.Equal("UPS_STANDARD", (string)order.Element("base_service"));
            Assert.Equal("Jan Kowalski", (string)order.Element("receiver").Element("name"));
            // CreateOrder sets no insurance amount, yet the element is still written, empty.
            Assert.Equal("", (string)order.Element("insurance_amount"));
        }

        [Fact]
        public void ShipmentGetsAWaybillNumberOrWrapsTheRefusal()
        {
            var provider = new ShipmentDataProvider();
            string good = new XmlCreator(CreateOrder(), ServiceStandIn.Login, ServiceStandIn.Password, ServiceStandIn.ApiKey).CreateXml();

            // Two sends of the same XML must give different numbers.
            string first = provider.GenerateWaybillNumber(good);
            string second = provider.GenerateWaybillNumber(good);
            Assert.StartsWith("GK", first);
            Assert.NotEqual(first, second);

            // Only the API key differs from the good request. Unlike the event-based providers,
            // this call throws.
            string refused = new XmlCreator(CreateOrder(), ServiceStandIn.Login, ServiceStandIn.Password, "ZLY").CreateXml();
            var exception = Assert.Throws<ShipmentDataProviderException>(() => provider.GenerateWaybillNumber(refused));
            Assert.IsType<GarnovoServiceError>(exception.InnerException);
        }

        [Fact]
        public void AddonDataDescribesAndLocksItsCategory()
        {
            // NST and PPF addons are expected to be disabled and COD enabled. The description
            // joins name and price, with a plus sign only before the nonzero price: 5 gives ": +5
            // PLN" and 0 gives ": 0 PLN".
            Assert.False(new AddonData { Kategoria = "NST" }.IsEnabled);
            Assert.False(new AddonData { Kategoria = "PPF" }.IsEnabled);
            Assert.True(new AddonData { Kategoria = "COD" }.IsEnabled);
            Assert.Equal("Ubezpieczenie: 0 PLN", new AddonData { Nazwa = "Ubezpieczenie", Cena = 0f }.FullDescription);
            Assert.Equal("Pobranie: +5 PLN", new AddonData { Nazwa = "Pobranie", Cena = 5f }.FullDescription);
        }
    }
}
