using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GarnovoService
{
    /// <summary>
    /// The stand-in's endpoints. Prices are computed from the parcel's weight, sizes and count;
    /// a foreign sender or recipient makes the shipment dearer and leaves only the couriers that
    /// carry abroad.
    /// </summary>
    public class Service
    {
        private class Product
        {
            public string Symbol, Courier, Name;
            public decimal BasePrice, PricePerKg, MaxWeight;
            public bool Abroad;
        }

        private static readonly Product[] _products =
        {
            new Product { Symbol = "DPD_CLASSIC", Courier = "DPD", Name = "Classic", BasePrice = 15m, PricePerKg = 0.9m, MaxWeight = 31.5m, Abroad = true },
            new Product { Symbol = "UPS_STANDARD", Courier = "UPS", Name = "Standard", BasePrice = 18m, PricePerKg = 0.8m, MaxWeight = 70m, Abroad = true },
            new Product { Symbol = "INPOST_KURIER", Courier = "InPost", Name = "Kurier", BasePrice = 13m, PricePerKg = 1.1m, MaxWeight = 25m, Abroad = false }
        };

        private readonly HttpListener _listener = new HttpListener();
        private readonly JObject _data;
        private int _lastWaybillNumber;

        public string Prefix { get; private set; }

        public Service(string prefix)
        {
            Prefix = prefix;
            _listener.Prefixes.Add(prefix);
            string dataFile = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Service).Assembly.CodeBase).LocalPath), "accounts.json");
            _data = JObject.Parse(File.ReadAllText(dataFile));
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(state => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string contentType = "application/json";
            string body = null;
            JObject json = null;
            try
            {
                var form = ReadForm(context.Request);
                switch (context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath)
                {
                    case "POST /client": json = Client(form); break;
                    case "POST /products": json = Products(form); break;
                    case "GET /addons": json = Addons(form); break;
                    case "POST /test/shipment": json = Shipment(form); break;
                    case "POST /shipment":
                        if (!IsIntegrationAuthorised(context.Request.Headers["Authorization"]))
                        {
                            context.Response.StatusCode = 401;
                            json = Refusal("Brak autoryzacji.");
                            break;
                        }
                        json = Shipment(form);
                        break;
                    case "GET /register":
                        contentType = "text/plain";
                        body = "Zastępnik strony rejestracji Garnovo.pl: tu zakłada się konto w serwisie.";
                        break;
                    default:
                        context.Response.StatusCode = 404;
                        json = Refusal("Nieznany adres.");
                        break;
                }
            }
            catch (Exception exception)
            {
                json = Refusal("Błędne zapytanie: " + exception.Message);
            }
            if (json != null)
            {
                // Non-ASCII characters travel as \u escapes, so the answer reads the same in any
                // text encoding.
                body = JsonConvert.SerializeObject(json, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii });
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.ContentType = contentType + "; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static NameValueCollection ReadForm(HttpListenerRequest request)
        {
            var form = new NameValueCollection();
            string text = request.Url.Query.TrimStart('?');
            if (request.HasEntityBody)
            {
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    text = reader.ReadToEnd();
                }
            }
            foreach (var pair in text.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split(new[] { '=' }, 2);
                form[Unescape(parts[0])] = parts.Length > 1 ? Unescape(parts[1]) : string.Empty;
            }
            return form;
        }

        private static string Unescape(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }

        private static JObject Refusal(string error)
        {
            return new JObject { { "status", false }, { "error", error } };
        }

        /// <summary>
        /// Reads a number written with a comma or a point.
        /// </summary>
        private static decimal Number(NameValueCollection form, string name)
        {
            return decimal.Parse((form[name] ?? "").Trim().Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        private JObject FindAccount(string login, string password, string apikey)
        {
            return _data["accounts"].Cast<JObject>().FirstOrDefault(account =>
                (string)account["login"] == login && (string)account["password"] == password && (string)account["apikey"] == apikey);
        }

        private bool IsKnownClient(string clientId)
        {
            return _data["accounts"].Any(account => (string)account["client_id"] == clientId);
        }

        private bool IsIntegrationAuthorised(string header)
        {
            string expected = (string)_data["integration"]["login"] + ":" + (string)_data["integration"]["password"];
            return header == "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(expected));
        }

        private JObject Client(NameValueCollection form)
        {
            var account = FindAccount(form["login"], form["password"], form["apikey"]);
            if (account == null)
            {
                return Refusal("Nieprawidłowy login, hasło lub klucz API.");
            }
            return new JObject { { "status", true }, { "client_id", account["client_id"] } };
        }

        private JObject Products(NameValueCollection form)
        {
            if (!IsKnownClient(form["client_id"]))
            {
                return Refusal("Nieznany klient.");
            }
            decimal weight = Number(form, "weight");
            decimal length = Number(form, "length");
            decimal width = Number(form, "width");
            decimal height = Number(form, "height");
            decimal count = Number(form, "count");
            if (weight <= 0 || length <= 0 || width <= 0 || height <= 0 || count < 1)
            {
                return Refusal("Waga, wymiary i liczba paczek muszą być większe od zera.");
            }
            bool abroad = !string.IsNullOrEmpty(form["export"]) || !string.IsNullOrEmpty(form["import"]);
            // The greater of the real weight and the volumetric weight (cm³ / 5000) is charged.
            decimal chargedWeight = Math.Max(weight, length * width * height / 5000m);

            var products = new JArray();
            foreach (var product in _products.Where(p => weight <= p.MaxWeight && (p.Abroad || !abroad)))
            {
                decimal price = (product.BasePrice + product.PricePerKg * chargedWeight) * count * (abroad ? 2.5m : 1m);
                products.Add(new JObject
                {
                    { "Symbol", product.Symbol },
                    { "Courier", product.Courier },
                    { "Product", product.Name },
                    { "Price_net", Math.Round(price, 2).ToString("0.00", CultureInfo.InvariantCulture) },
                    { "FuelPrice", Math.Round(price * 0.12m, 2) }
                });
            }
            return new JObject { { "status", true }, { "products", products } };
        }

        private static JObject Addon(string symbol, string name, string category, decimal price)
        {
            return new JObject { { "Symbol", symbol }, { "Nazwa", name }, { "Kategoria", category }, { "Cena", price } };
        }

        private JObject Addons(NameValueCollection form)
        {
            var product = _products.FirstOrDefault(p => p.Symbol == form["symbol"]);
            if (product == null)
            {
                return Refusal("Nieznana usługa: " + form["symbol"]);
            }
            if (!IsKnownClient(form["client_id"]))
            {
                return Refusal("Nieznany klient.");
            }
            var addons = new JArray
            {
                Addon(product.Symbol + "_COD", "Pobranie", "COD", 5m),
                Addon(product.Symbol + "_UB1", "Ubezpieczenie do 1000 PLN", "UBEZPIECZENIE", 0m),
                Addon(product.Symbol + "_UB5", "Ubezpieczenie do 5000 PLN", "UBEZPIECZENIE", 8m),
                Addon(product.Symbol + "_NST", "Przesyłka niestandardowa", "NST", 20m),
                Addon(product.Symbol + "_SMS", "Powiadomienie SMS", "POWIADOMIENIA", 0.5m)
            };
            return new JObject { { "status", true }, { "addons", addons } };
        }

        private JObject Shipment(NameValueCollection form)
        {
            XElement root = XDocument.Parse(form["DATA"]).Root;
            if (FindAccount((string)root.Element("login"), (string)root.Element("password"), (string)root.Element("apikey")) == null)
            {
                return Refusal("Nieprawidłowy login, hasło lub klucz API.");
            }
            foreach (var order in root.Descendants("order"))
            {
                string baseService = (string)order.Element("base_service");
                if (_products.All(p => p.Symbol != baseService))
                {
                    return Refusal("Nieznana usługa: " + baseService);
                }
            }
            string waybillNumber = "GK" + Interlocked.Increment(ref _lastWaybillNumber).ToString("D8");
            return new JObject { { "status", true }, { "params", new JObject { { "nrgk", waybillNumber } } } };
        }
    }
}
