/*
 * Edits the address held by an IAddressProvider in place. No field is copied: each getter reads
 * the provider's current Address and each setter writes straight into it. The constructor makes
 * sure Contacts is a list and registers the required-field rules, and the setters of those fields
 * raise a change notice and re-run their own rule. Contact fields go through the Contact property,
 * which uses the contact the user chose or falls back to the first one.
 */
using System.Collections.Generic;
using System.Linq;
using GarnovoCommon.Lists;
using GarnovoCommon.Model;
using SELBELIO.MVVM;

namespace GarnovoCommon.ViewModel
{
    /// <summary>
    /// Adres nadawcy albo odbiorcy. Every property reads and writes its provider's Address, and
    /// the contact fields the selected contact, so an edit or a switch reaches the provider.
    /// </summary>
    public class AddressViewModel : BaseValidatableViewModel
    {
        #region Fields

        /// <summary>
        /// Read on every access through Address, so if the provider's Address object is replaced,
        /// the next read sees the new one. Bound views refresh only when a change notice is raised.
        /// </summary>
        private readonly IAddressProvider _addressProvider;
        /// <summary>
        /// Null until the user picks a contact. While it is null, Contact falls back to the first
        /// entry of Address.Contacts.
        /// </summary>
        private ContactPerson _selectedContact;

        #endregion

        #region Constructors

        public AddressViewModel(IAddressProvider addressProvider)
        {
            _addressProvider = addressProvider;
            Countries = PredefinedLists.GetCountries();
            // Contact calls Count and the Contacts binding reads the list, so a null list would
            // throw there.
            if (Address.Contacts == null)
            {
                Address.Contacts = new List<ContactPerson>();
            }
            ConfigureValidationRules();
        }

        private void ConfigureValidationRules()
        {
            // Only these six fields are required; apartment, contact name and e-mail have no rule.
            // Each setter below re-checks its own rule.
            Validator.AddRequiredRule(() => Name, "Nazwa jest wymagana!");
            Validator.AddRequiredRule(() => Street, "Ulica jest wymagana!");
            Validator.AddRequiredRule(() => HouseNumber, "Numer domu jest wymagany!");
            Validator.AddRequiredRule(() => ZipCode, "Kod pocztowy jest wymagany!");
            Validator.AddRequiredRule(() => City, "Miejscowość jest wymagana!");
            Validator.AddRequiredRule(() => ContactPhoneNumber, "Telefon kontaktowy jest wymagany!");
        }

        #endregion

        #region Properties

        private Address Address
        {
            get { return _addressProvider.Address; }
        }

        /// <summary>
        /// The selected contact, else the first one, added empty when there is none.
        /// </summary>
        private ContactPerson Contact
        {
            get
            {
                // Even a read adds the empty contact to the provider's list, so that contact is
                // what later edits fill in.
                if (Address.Contacts.Count == 0)
                {
                    Address.Contacts.Add(new ContactPerson());
                }
                // Example: with two contacts and no choice made, the first is used. After the
                // second is chosen, ContactPhoneNumber reads and writes that second object.
                return _selectedContact ?? Address.Contacts[0];
            }
        }

        public List<KeyValuePair<string, string>> Countries { get; private set; }

        public string Name
        {
            get { return Address.Name; }
            set
            {
                Address.Name = value;
                RaisePropertyChanged("Name");
                Validator.Validate(() => Name);
            }
        }

        public string Street
        {
            get { return Address.Street; }
            set
            {
                Address.Street = value;
                RaisePropertyChanged("Street");
                Validator.Validate(() => Street);
            }
        }

        public string HouseNumber
        {
            get { return Address.HouseNumber; }
            set
            {
                Address.HouseNumber = value;
                RaisePropertyChanged("HouseNumber");
                Validator.Validate(() => HouseNumber);
            }
        }

        public string ApartmentNumber
        {
            get { return Address.ApartmentNumber; }
            set
            {
                Address.ApartmentNumber = value;
                RaisePropertyChanged("ApartmentNumber");
            }
        }

        public string ZipCode
        {
            get { return Address.ZipCode; }
            set
            {
                Address.ZipCode = value;
                RaisePropertyChanged("ZipCode");
                Validator.Validate(() => ZipCode);
            }
        }

        public string City
        {
            get { return Address.City; }
            set
            {
                Address.City = value;
                RaisePropertyChanged("City");
                Validator.Validate(() => City);
            }
        }

        /// <summary>
        /// Code and name of the address's country; an empty country reads as Poland, and a code
        /// not on the list as itself.
        /// </summary>
        public KeyValuePair<string, string> SelectedCountry
        {
            get
            {
                // Example: " DE " trims to "DE" and finds Niemcy. Null or blank gives Polska. "US"
                // is not listed and gives ("US", "US"). The getter never writes "PL" back, so
                // Address.Country stays blank until the setter runs.
                string code = string.IsNullOrWhiteSpace(Address.Country) ? "PL" : Address.Country.Trim();
                var found = Countries.FirstOrDefault(country => country.Key == code);
                // When FirstOrDefault finds nothing it returns the default pair, whose Key is
                // null, which tells a miss from a match.
                return found.Key != null ? found : new KeyValuePair<string, string>(code, code);
            }
            set
            {
                Address.Country = value.Key;
                RaisePropertyChanged("SelectedCountry");
            }
        }

        public List<ContactPerson> Contacts
        {
            get { return Address.Contacts; }
            set
            {
                Address.Contacts = value;
                RaisePropertyChanged("Contacts");
            }
        }

        /// <summary>
        /// The contact chosen from the list brings its own name, phone and e-mail. The list's cleared
        /// selection (null) keeps the contact.
        /// </summary>
        public ContactPerson SelectedContact
        {
            get { return Contact; }
            set
            {
                // Without this return, a null would clear _selectedContact and the contact fields
                // would jump back to the first contact.
                if (value == null)
                {
                    return;
                }
                _selectedContact = value;
                RaisePropertyChanged("SelectedContact");
                // The contact getters now read another object, so all three fields and the phone
                // rule are refreshed.
                RaisePropertyChanged("ContactName");
                RaisePropertyChanged("ContactEmail");
                RaisePropertyChanged("ContactPhoneNumber");
                Validator.Validate(() => ContactPhoneNumber);
            }
        }

        public string ContactName
        {
            get { return Contact.Name; }
            set
            {
                // Writes into the contact object held in Address.Contacts, so the list entry
                // itself changes.
                Contact.Name = value;
                RaisePropertyChanged("ContactName");
            }
        }

        public string ContactPhoneNumber
        {
            get { return Contact.PhoneNumber; }
            set
            {
                Contact.PhoneNumber = value;
                RaisePropertyChanged("ContactPhoneNumber");
                Validator.Validate(() => ContactPhoneNumber);
            }
        }

        public string ContactEmail
        {
            get { return Contact.Email; }
            set
            {
                Contact.Email = value;
                RaisePropertyChanged("ContactEmail");
            }
        }

        #endregion
    }
}
