using System.Collections.Generic;
using System.Linq;
using AldeNia;

namespace GarnovoCommon.Model
{
    /// <summary>
    /// Konfiguracja dodatku: konto, adres nadawcy, ustawienia przesyłki i predefiniowane paczki
    /// </summary>
    public class CommonDataProvider : IAddressProvider
    {
        private readonly GarnovoContext _context;
        private readonly bool _isNewConfig;

        /// <summary>
        /// The first configuration row, or a new one that SaveData adds when the table is empty.
        /// </summary>
        public GarnovoConfig Config { get; private set; }

        /// <summary>
        /// Adres nadawcy, zapisywany do Config przez SaveData
        /// </summary>
        public Address Address { get; set; }

        public List<GarnovoPredefinedParcels> PredefinedParcels { get; private set; }

        public CommonDataProvider(GarnovoContext context)
        {
            _context = context;
            Config = _context.GarnovoConfig.FirstOrDefault();
            _isNewConfig = Config == null;
            if (_isNewConfig)
            {
                Config = new GarnovoConfig();
            }
            PredefinedParcels = _context.GarnovoPredefinedParcels.ToList();
            Address = new Address
            {
                Name = Config.SenderName,
                Street = Config.SenderStreet,
                HouseNumber = Config.SenderHouseNumber,
                ApartmentNumber = Config.SenderApartmentNumber,
                ZipCode = Config.SenderZipCode,
                City = Config.SenderCity,
                Country = Config.SenderCountry,
                Contacts = new List<ContactPerson>
                {
                    new ContactPerson
                    {
                        Name = Config.SenderContactName,
                        PhoneNumber = Config.SenderContactPhone,
                        Email = Config.SenderContactEmail
                    }
                }
            };
        }

        /// <summary>
        /// Writes the sender address back into Config and saves the configuration and the parcels.
        /// </summary>
        public void SaveData()
        {
            Config.SenderName = Address.Name;
            Config.SenderStreet = Address.Street;
            Config.SenderHouseNumber = Address.HouseNumber;
            Config.SenderApartmentNumber = Address.ApartmentNumber;
            Config.SenderZipCode = Address.ZipCode;
            Config.SenderCity = Address.City;
            Config.SenderCountry = Address.Country;
            ContactPerson contact = Address.Contacts.FirstOrDefault() ?? new ContactPerson();
            Config.SenderContactName = contact.Name;
            Config.SenderContactPhone = contact.PhoneNumber;
            Config.SenderContactEmail = contact.Email;

            if (_isNewConfig && !_context.GarnovoConfig.Local.Contains(Config))
            {
                _context.GarnovoConfig.Add(Config);
            }
            _context.SaveChanges();
        }
    }
}
