using System.Collections.Generic;

namespace GarnovoCommon.Model
{
    /// <summary>
    /// Dostawca adresu: nadawcy (CommonDataProvider) albo odbiorcy (RecipientDataProvider)
    /// </summary>
    public interface IAddressProvider
    {
        Address Address { get; set; }
    }

    /// <summary>
    /// Adres nadawcy lub odbiorcy przesyłki z jego osobami kontaktowymi
    /// </summary>
    public class Address
    {
        public string Name { get; set; }
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string ApartmentNumber { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        /// <summary>
        /// Country code, e.g. "PL".
        /// </summary>
        public string Country { get; set; }
        public List<ContactPerson> Contacts { get; set; }
    }

    /// <summary>
    /// Osoba kontaktowa
    /// </summary>
    public class ContactPerson
    {
        /// <summary>
        /// Every field starts as an empty string, so an empty contact shows and sends blanks.
        /// </summary>
        public ContactPerson()
        {
            Name = string.Empty;
            PhoneNumber = string.Empty;
            Email = string.Empty;
        }

        public string Name { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
    }
}
