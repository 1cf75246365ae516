/*
 * Static lists for the forms' combo boxes. Every call builds a new list, so a caller may change
 * its copy without affecting other callers or later calls.
 */
using System.Collections.Generic;

namespace GarnovoCommon.Lists
{
    /// <summary>
    /// Listy wyboru formularzy przesyłki i konfiguracji
    /// </summary>
    public static class PredefinedLists
    {
        /// <summary>
        /// "Inne" lets the user type the content.
        /// </summary>
        public static List<string> GetParcelContent()
        {
            // The order here is the display order, and the entries are plain text with no separate
            // key.
            return new List<string> { "Dokumenty", "Odzież", "Elektronika", "Części samochodowe", "Kosmetyki", "Książki", "Inne" };
        }

        /// <summary>
        /// Country code and name.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetCountries()
        {
            // The key is the code stored in Address.Country. AddressViewModel treats an empty
            // country as the "PL" entry and shows a code that is not listed as both key and name.
            return new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("PL", "Polska"),
                new KeyValuePair<string, string>("CZ", "Czechy"),
                new KeyValuePair<string, string>("DE", "Niemcy"),
                new KeyValuePair<string, string>("FR", "Francja"),
                new KeyValuePair<string, string>("GB", "Wielka Brytania"),
                new KeyValuePair<string, string>("LT", "Litwa"),
                new KeyValuePair<string, string>("SK", "Słowacja"),
                new KeyValuePair<string, string>("UA", "Ukraina")
            };
        }

        /// <summary>
        /// Payment type key sent to the service and its text.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetPaymentTypes()
        {
            // DeliveryOptionsViewModel stores only the key in Config.PaymentType and falls back to
            // the first entry, PRZELEW, when nothing matches.
            return new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("PRZELEW", "Przelew"),
                new KeyValuePair<string, string>("PRZEDPLATA", "Przedpłata"),
                new KeyValuePair<string, string>("ONLINE", "Płatność online")
            };
        }

        public static List<string> GetParcelNumbers()
        {
            // Ten entries, "1" to "10", kept as strings rather than numbers.
            return new List<string> { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
        }
    }
}
