/*
 * Builds the XML request text that saves one Order with the service. The constructor stores the
 * order and credentials and builds the order element at once. CreateXml then places that element,
 * together with the login, password, API key and the fixed SAVE method and WFMAG source, inside a
 * garnovo root and returns the document as a string. Each instance covers exactly one order, so a
 * batch needs one XmlCreator per Order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Garnovo.Model
{
    class XmlCreator
    {
        public XmlCreator(Order order, string login, string password, string apikey)
        {
            _order = order;
            _login = login;
            _password = password;
            _apikey = apikey;
            // Must stay after the field assignments, because CreateOrderElement reads _order;
            // called earlier, it would see a null order and throw.
            _orderElement = CreateOrderElement();
        }

        private readonly Order _order;
        private readonly string _login;
        private readonly string _password;
        private readonly string _apikey;
        /// <summary>
        /// Built once per instance, so changes made to the Order after construction do not appear
        /// in the XML.
        /// </summary>
        private readonly XElement _orderElement;

        /// <summary>
        /// Children are emitted in the listed order, with the orders element holding the single
        /// order last. The credentials are written as plain element text.
        /// </summary>
        public string CreateXml()
        {
            var xmlToSend = new XDocument(
                new XDeclaration("1.0", "UTF-8", "no"),
                new XElement("garnovo",
                             new XElement("login", _login),
                             new XElement("password", _password),
                             new XElement("apikey", _apikey),
                             new XElement("order_method", "SAVE"),
                             new XElement("order_source", "WFMAG"),
                             new XElement("orders", _orderElement)));

            return xmlToSend.ToString();
        }

        private List<XElement> GetAdditionalServices(Order order)
        {
            // Produces one additional_service element per symbol, in list order. An empty
            // AddonsSymbol gives an empty additional_services element, and a null one makes Select
            // throw, which is why the parser always creates the list.
            return order.AddonsSymbol.Select(addons => new XElement("additional_service", addons)).ToList();
        }

        private XElement CreateOrderElement()
        {
            // Values are written as given. The empty strings the parser uses for unset COD,
            // insurance and declared value become empty elements rather than being left out.
            // Dimensions follow length, width, height order, and sender and receiver share the
            // same child layout.
            return new XElement("order",
                                        new XElement("sent_date", _order.SentDate),
                                        new XElement("base_service", _order.ProductSymbol),
                                        new XElement("additional_services", GetAdditionalServices(_order)),
                                        new XElement("cod_amount", _order.CodAmount),
                                        new XElement("cod_account", _order.CodAccount),
                                        new XElement("insurance_amount", _order.InsuranceAmount),
                                        new XElement("declared_value", _order.DeclaredValue),
                                        new XElement("payment_type", _order.PaymentType),
                                        new XElement("content", _order.Content),
                                        new XElement("length", _order.Length),
                                        new XElement("width", _order.Width),
                                        new XElement("height", _order.Height),
                                        new XElement("weight", _order.Weight),
                                        new XElement("number_of_parcels", _order.NumberOfParcels),
                                        new XElement("comments", _order.Comments),
                                        new XElement("sender",
                                            new XElement("name", _order.SenderName),
                                            new XElement("street", _order.SenderStreet),
                                            new XElement("house_number", _order.SenderHouseNumber),
                                            new XElement("apartment_number", _order.SenderApartmentNumber),
                                            new XElement("postal_code", _order.SenderPostalCode),
                                            new XElement("city", _order.SenderCity),
                                            new XElement("country", _order.SenderCountry),
                                            new XElement("contact_person", _order.SenderContactPerson),
                                            new XElement("phone", _order.SenderPhone),
                                            new XElement("email", _order.SenderEmail)),
                                        new XElement("receiver",
                                            new XElement("name", _order.ReceiverName),
                                            new XElement("street", _order.ReceiverStreet),
                                            new XElement("house_number", _order.ReceiverHouseNumber),
                                            new XElement("apartment_number", _order.ReceiverApartmentNumber),
                                            new XElement("postal_code", _order.ReceiverPostalCode),
                                            new XElement("city", _order.ReceiverCity),
                                            new XElement("country", _order.ReceiverCountry),
                                            new XElement("contact_person", _order.ReceiverContactPerson),
                                            new XElement("phone", _order.ReceiverPhone),
                                            new XElement("email", _order.ReceiverEmail)));
        }
    }
}
