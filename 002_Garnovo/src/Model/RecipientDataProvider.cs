using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GarnovoCommon.Model;
using AldeNia;
using Garnovo.Model.Exceptions;

namespace Garnovo.Model
{
    /// <summary>
    /// Udostępnia luźne właściwości z odbiorcą
    /// </summary>
    public class RecipientDataProvider : IAddressProvider
    {
        private readonly GarnovoContext _context;

        /// <summary>
        /// Adres spełniający interfejs IAddressProvider
        /// </summary>
        public Address Address { get; set; }

        /// <summary>
        /// Konstruktor pobierający kontekst, zczytujący do kontekstu dane z bazy danych i konstruujący adres
        /// </summary>
        /// <param name="context">Kontekst edmx</param>
        public RecipientDataProvider(GarnovoContext context)
        {
            _context = context;
            Address = new Address {
                Contacts = new List<ContactPerson>()
            };
            // The order matters. The contractor address is filled first, then the delivery address
            // overwrites it field by field when one exists. Contacts always come from the
            // contractor.
            GetContractorAdress(MagParameters.Instance.ObjectId);
            GetPlaceOfDelivery(MagParameters.Instance.ObjectId);
        }

        /// <summary>
        /// Metoda pobierająca informacje o adresie dostawy odpowiadającym liście przewozowej
        /// </summary>
        /// <param name="objectId">ID obiektu magazynowego</param>
        private void GetPlaceOfDelivery(int objectId)
        {
            try
            {
                DOSTAWA_V deliveryAdressRecord = null;
                // Only warehouse documents and orders have a delivery address. For invoices and
                // contractors the record stays null and the contractor address is kept.
                switch (MagParameters.Instance.DocumentType)
                {
                    case MagDocumentType.WarehouseDocument:
                        deliveryAdressRecord = (from warehouseDocument in _context.DOKUMENT_MAGAZYNOWY
                                                join item in _context.DOSTAWA_V on warehouseDocument.ID_DOK_MAGAZYNOWEGO
                                                equals item.ID_DOK_MAGAZYNOWEGO
                                                where warehouseDocument.ID_DOK_MAGAZYNOWEGO == objectId
                                                select item)
                                                .FirstOrDefault();
                        break;
                    case MagDocumentType.Order:
                        deliveryAdressRecord = (from order in _context.ZAMOWIENIE
                                                join item in _context.DOSTAWA_V on order.ID_ZAMOWIENIA equals item.ID_ZAMOWIENIA
                                                where order.ID_ZAMOWIENIA == objectId
                                                select item)
                                                .FirstOrDefault();
                        break;
                }
                if (deliveryAdressRecord != null)
                {
                    Address.City = deliveryAdressRecord.MIEJSCOWOSC;
                    // The country symbol is trimmed here but not in the contractor branch.
                    Address.Country = deliveryAdressRecord.SYM_KRAJU.Trim();
                    Address.Name = deliveryAdressRecord.FIRMA;
                    Address.ZipCode = deliveryAdressRecord.KOD_POCZTOWY;
                    Address.Street = deliveryAdressRecord.ULICA_LOKAL;
                    // The raw ULICA_LOKAL set just above is replaced by the parsed street.
                    var parsedStreet = ParseAdressToHouseNumber(deliveryAdressRecord.ULICA_LOKAL);
                    Address.Street = parsedStreet[0];
                    Address.HouseNumber = parsedStreet[1];
                }
            }
            catch (Exception e)
            {
                // Every failure is wrapped with its own message, so the caller can tell which
                // lookup failed from the exception text.
                throw new RecipientDataProviderException("Wystąpił błąd podczas pobierania adresu dostawy z bazy danych", e);
            }
        }

        /// <summary>
        /// Metoda zwracająca listę stringów w której znajduje się wyłuskany numer domu/mieszkania ([n/n]) i wyłuskana cała reszta RLS (ULICA_LOKAL, ulica i lokal).
        /// </summary>
        /// <param name="adress">Dane ULICA_LOKAL</param>
        /// <returns></returns>
        private List<string> ParseAdressToHouseNumber(string adress)
        {
            // A null line is read as an empty one, which gives an empty street and house number.
            try
            {
                var parsedList = new List<string>();
                var adressPart = string.Empty;
                var regex = new Regex(" ", RegexOptions.RightToLeft);
                // Splitting right to left and then reversing puts the last word first, so the
                // house number is built from the end of the line backwards.
                var list = regex.Split(adress ?? string.Empty).Reverse().ToList();
                // The last word is always taken as part of the house number, whatever it holds.
                string houseNumber = list.First();
                // When no word stops the scan, every word is in the house number and the street
                // stays empty.
                int streetStartIndex = list.Count;
                regex = new Regex(@"[0-9]");
                // Index 0 is already in houseNumber, so only later words are tested. Any word with
                // a digit or shorter than three characters is prepended to the house number. The
                // first word failing both tests marks where the street begins.
                for (int i = 0; i < list.Count(); i++)
                {
                    if (i > 0)
                    {
                        if (regex.IsMatch(list.ElementAt(i)) || list.ElementAt(i).Length < 3)
                        {
                            houseNumber = houseNumber.Insert(0, list.ElementAt(i) + " ");
                        }
                        else
                        {
                            streetStartIndex = i;
                            break;
                        }
                    }
                }

                // The street starts at the word that ended the scan, so that word goes to the
                // street, not the house number. Example: "ul. Długa 12 m 5" reversed is [5, m, 12,
                // Długa, ul.]. "m" is short and "12" has a digit, so the house number is "12 m 5".
                // "Długa" stops the scan with streetStartIndex = 3, and the street becomes
                // "ul. Długa " with a trailing space.
                for (int i = streetStartIndex; i < list.Count(); i++)
                {
                    adressPart = adressPart.Insert(0, list.ElementAt(i) + " ");
                }
                // Callers read index 0 as the street and index 1 as the house number, so this
                // order must stay.
                parsedList.Add(adressPart);
                parsedList.Add(houseNumber);
                return parsedList;
            }
            catch (Exception e)
            {
                throw new RecipientDataProviderException("Wystąpił błąd podczas parsowania adresu", e);
            }
        }

        /// <summary>
        /// Metoda pobierająca informacje o adresie kontrahenta odpowiadającym liście przewozowej
        /// </summary>
        /// <param name="objectId">ID obiektu magazynowego</param>
        private void GetContractorAdress(int objectId)
        {
            try
            {
                KONTRAHENT contractorAdressRecord = null;
                switch (MagParameters.Instance.DocumentType)
                {
                    case MagDocumentType.WarehouseDocument:
                        contractorAdressRecord = (from warehouseDocument in _context.DOKUMENT_MAGAZYNOWY
                                                  join item in _context.KONTRAHENT
                                                      on warehouseDocument.ID_KONTRAHENTA equals item.ID_KONTRAHENTA
                                                  where warehouseDocument.ID_DOK_MAGAZYNOWEGO == objectId
                                                  select item)
                                                  .FirstOrDefault();
                        break;
                    case MagDocumentType.Order:
                        contractorAdressRecord = (from order in _context.ZAMOWIENIE
                                                  join item in _context.KONTRAHENT on order.ID_KONTRAHENTA equals item.ID_KONTRAHENTA
                                                  where order.ID_ZAMOWIENIA == objectId
                                                  select item)
                                                  .FirstOrDefault();
                        break;
                    case MagDocumentType.Invoice:
                        contractorAdressRecord = (from invoice in _context.DOKUMENT_HANDLOWY
                                                  join item in _context.KONTRAHENT on invoice.ID_KONTRAHENTA equals item.ID_KONTRAHENTA
                                                  where invoice.ID_DOKUMENTU_HANDLOWEGO == objectId
                                                  select item)
                                                  .FirstOrDefault();
                        break;
                    case MagDocumentType.Contractor:
                        // For a contractor the object ID is the contractor's own ID, so no join is
                        // needed.
                        contractorAdressRecord = _context.KONTRAHENT.FirstOrDefault(
                            x => x.ID_KONTRAHENTA == MagParameters.Instance.ObjectId);
                        break;
                }
                if (contractorAdressRecord != null)
                {
                    Address.City = contractorAdressRecord.MIEJSCOWOSC;
                    Address.Country = contractorAdressRecord.SYM_KRAJU;
                    Address.Name = contractorAdressRecord.NAZWA_PELNA;
                    Address.ZipCode = contractorAdressRecord.KOD_POCZTOWY;
                    Address.Street = contractorAdressRecord.ULICA_LOKAL;
                    // Contacts are loaded before parsing, so a parse failure still leaves the
                    // contacts already added.
                    GetContacts(contractorAdressRecord.ID_KONTRAHENTA);
                    var parsedStreet = ParseAdressToHouseNumber(contractorAdressRecord.ULICA_LOKAL);
                    Address.Street = parsedStreet[0];
                    Address.HouseNumber = parsedStreet[1];
                }
            }
            catch (Exception e)
            {
                throw new RecipientDataProviderException("Wystąpił błąd podczas pobierania adresu kontrahenta z bazy danych", e);
            }
        }

        /// <summary>
        /// Metoda dodająca do kontaktów jeśli istnieją. W przeciwnym wypadku dodaje pusty kontakt
        /// </summary>
        /// <param name="contractorId"></param>
        private void GetContacts(decimal contractorId)
        {
            try
            {
                var contacts = (from item in _context.KONTAKT
                                join contractor in _context.KONTRAHENT
                                    on item.ID_KONTRAHENTA equals contractor.ID_KONTRAHENTA
                                where contractor.ID_KONTRAHENTA == contractorId
                                select item)
                            .OrderByDescending(x => x.DOMYSLNY);
                foreach (KONTAKT contact in contacts)
                {
                    // używam konstruktora bezparametrowego, żeby ustawić 
                    // domyślne wartości poszczególnych pól
                    ContactPerson contactPerson = new ContactPerson
                    {
                        Email = contact.E_MAIL,
                        Name = contact.IMIE + " " + contact.NAZWISKO,
                        PhoneNumber = String.IsNullOrEmpty(contact.TEL_KOM) ? contact.TEL : contact.TEL_KOM
                    };
                    Address.Contacts.Add(contactPerson);
                }
                // konieczne porównywanie po liczbie, gdyż po zmianie pól rozporządzenia 
                // przy pustych kontaktach zwracany jest jeden kontakt ze wszystkimi nullami
                // wtedy nie chciałbym aby dodał mi się kolejny kontakt
                if (Address.Contacts.Count == 0)
                {
                    // Callers can rely on at least one entry. When the contractor has no contacts,
                    // this one has empty fields.
                    Address.Contacts.Add(new ContactPerson());
                }
            }
            catch (Exception e)
            {
                throw new RecipientDataProviderException("Wystąpił błąd podczas pobierania kontaktu z bazy danych", e);
            }

        }
    }
}
