/*
 * Plain holder with no logic of its own: whatever performs the swap sets and reads each property,
 * and none of them validates or raises change notices.
 */
namespace Garnovo.ViewModel
{
    using System.Collections.Generic;
    using GarnovoCommon.Model;

    /// <summary>
    /// Copy of one side's address while RecipientSenderSwitcher swaps them.
    /// </summary>
    internal class SwitcherTempData
    {
        public string Name { get; set; }
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string Apartment { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        /// <summary>
        /// Holds the code and name pair that AddressViewModel exposes, not the bare code kept in
        /// Address.Country.
        /// </summary>
        public KeyValuePair<string, string> SelectedCountry { get; set; }
        public List<ContactPerson> Contacts { get; set; }
        public ContactPerson SelectedContact { get; set; }
        public string ContactName { get; set; }
        public string ContactPhoneNumber { get; set; }
        public string ContactEmail { get; set; }
    }
}
