/*
 * Holds one batch of Orders with the Login, Password and ApiKey that apply to every order in it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Garnovo.Model
{
    class OrdersData
    {
        public List<Order> Orders { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string ApiKey { get; set; }
    }
}
