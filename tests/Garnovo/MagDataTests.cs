/*
 * Checks how the host's command line picks an object, and how RecipientDataProvider and
 * MagDataProvider turn that object into a recipient address, a document number, a user name and a
 * contractor name. StartedFor rewrites the shared MagParameters, and CreateContext builds one
 * in-memory database whose rows are linked by identifiers. Each provider takes the context in its
 * constructor and depends on MagParameters.Instance, so the command line must be set before a
 * provider is read. MagDataProvider also follows a change made after it was built.
 */
using System.Linq;
using AldeNia;
using Garnovo;
using Garnovo.Model;
using Tests.Helpers;
using Xunit;

namespace Tests.Garnovo
{
    /// <summary>
    /// Reads of the host's data for the object the host passed; MagParameters is shared, so these
    /// tests run one at a time.
    /// </summary>
    [Collection("MagParameters")]
    public class MagDataTests
    {
        /// <summary>
        /// The tests read ObjectId and UserId back from the first two fields of the third argument,
        /// and DocumentType from its third field.
        /// </summary>
        private static void StartedFor(int objectId, string documentType)
        {
            MagParameters.SetNewCommandLine(new[] { "", "srv,MAGDB,sa,secret", objectId + ",3," + documentType });
        }

        /// <summary>
        /// Contractor 20 has two contacts, and the second is marked default and has a mobile
        /// number. Contractor 21 has no contacts, and 22 has a city but no street. Warehouse
        /// document 7 and order 9 point at 20, and invoice 8 points at 21. Delivery row 1 gives
        /// document 7 its own address, with a country code padded by a space.
        /// </summary>
        private static InMemoryGarnovoContext CreateContext()
        {
            var context = new InMemoryGarnovoContext();
            context.UZYTKOWNIK.Add(new UZYTKOWNIK { ID_UZYTKOWNIKA = 3, IDENTYFIKATOR = "ADMIN" });
            context.KONTRAHENT.Add(new KONTRAHENT { ID_KONTRAHENTA = 20, NAZWA = "Kowalski", NAZWA_PELNA = "Jan Kowalski Sp. j.", SYM_KRAJU = "PL", KOD_POCZTOWY = "31-100", MIEJSCOWOSC = "Kraków", ULICA_LOKAL = "ul. Długa 12 m 5" });
            context.KONTRAHENT.Add(new KONTRAHENT { ID_KONTRAHENTA = 21, NAZWA = "Bez kontaktów", NAZWA_PELNA = "Bez kontaktów", SYM_KRAJU = "DE", ULICA_LOKAL = "Hauptstrasse 7" });
            context.KONTRAHENT.Add(new KONTRAHENT { ID_KONTRAHENTA = 22, NAZWA = "Bez ulicy", NAZWA_PELNA = "Bez ulicy", SYM_KRAJU = "PL", MIEJSCOWOSC = "Kraków" });
            context.KONTAKT.Add(new KONTAKT { ID_KONTAKTU = 1, ID_KONTRAHENTA = 20, IMIE = "Anna", NAZWISKO = "Nowak", TEL = "12 300 40 50", DOMYSLNY = 0 });
            context.KONTAKT.Add(new KONTAKT { ID_KONTAKTU = 2, ID_KONTRAHENTA = 20, IMIE = "Jan", NAZWISKO = "Kowalski", TEL = "12 300 40 51", TEL_KOM = "600700800", E_MAIL = "jan@kowalski.pl", DOMYSLNY = 1 });
            context.DOKUMENT_MAGAZYNOWY.Add(new DOKUMENT_MAGAZYNOWY { ID_DOK_MAGAZYNOWEGO = 7, ID_KONTRAHENTA = 20, NUMER = "WZ 7/2026" });
            context.DOSTAWA_V.Add(new DOSTAWA_V { ID_DOSTAWY = 1, ID_DOK_MAGAZYNOWEGO = 7, FIRMA = "Magazyn odbiorcy", SYM_KRAJU = "CZ ", KOD_POCZTOWY = "11000", MIEJSCOWOSC = "Praha", ULICA_LOKAL = "Václavské náměstí 1" });
            context.DOKUMENT_HANDLOWY.Add(new DOKUMENT_HANDLOWY { ID_DOKUMENTU_HANDLOWEGO = 8, ID_KONTRAHENTA = 21, NUMER = "FV 8/2026" });
            context.ZAMOWIENIE.Add(new ZAMOWIENIE { ID_ZAMOWIENIA = 9, ID_KONTRAHENTA = 20, NUMER = "ZK 9/2026" });
            return context;
        }

        [Fact]
        public void MagParametersReadTheDocumentTypeCodes()
        {
            StartedFor(7, "1");
            Assert.Equal(MagDocumentType.WarehouseDocument, MagParameters.Instance.DocumentType);
            Assert.Equal(7, MagParameters.Instance.ObjectId);
            Assert.Equal(3, MagParameters.Instance.UserId);
            StartedFor(7, "4");
            Assert.Equal(MagDocumentType.Invoice, MagParameters.Instance.DocumentType);
            StartedFor(7, "202");
            Assert.Equal(MagDocumentType.Order, MagParameters.Instance.DocumentType);
            StartedFor(7, "120");
            Assert.Equal(MagDocumentType.Contractor, MagParameters.Instance.DocumentType);
            // "01" gives Unknown although it would parse to 1, so the code is expected to be
            // matched as text, not by its numeric value.
            StartedFor(7, "01");
            Assert.Equal(MagDocumentType.Unknown, MagParameters.Instance.DocumentType);
        }

        [Fact]
        public void TheContractorsAddressSplitsTheHouseNumberAndPutsTheDefaultContactFirst()
        {
            StartedFor(20, "120");
            var address = new RecipientDataProvider(CreateContext()).Address;

            // The name comes from the full-name field. The house number starts at the first digit,
            // and everything before it, trailing space included, stays in Street: "ul. Długa 12 m
            // 5" gives "ul. Długa " and "12 m 5".
            Assert.Equal("Jan Kowalski Sp. j.", address.Name);
            Assert.Equal("ul. Długa ", address.Street);
            Assert.Equal("12 m 5", address.HouseNumber);
            Assert.Equal("31-100", address.ZipCode);
            // The default contact comes first although it was added second. Its phone is the
            // mobile number, and the other contact, which has no mobile number, falls back to its
            // landline.
            Assert.Equal(new[] { "Jan Kowalski", "Anna Nowak" }, address.Contacts.Select(c => c.Name));
            Assert.Equal("600700800", address.Contacts[0].PhoneNumber);
            Assert.Equal("12 300 40 50", address.Contacts[1].PhoneNumber);
        }

        [Fact]
        public void AWarehouseDocumentsDeliveryAddressOverridesTheContractors()
        {
            StartedFor(7, "1");
            var address = new RecipientDataProvider(CreateContext()).Address;

            // Name, country, city and street come from the delivery row, and the country code
            // loses its trailing space. The two contacts are still contractor 20's.
            Assert.Equal("Magazyn odbiorcy", address.Name);
            Assert.Equal("CZ", address.Country);
            Assert.Equal("Praha", address.City);
            Assert.Equal("Václavské náměstí ", address.Street);
            Assert.Equal("1", address.HouseNumber);
            Assert.Equal(2, address.Contacts.Count);
        }

        [Fact]
        public void AnInvoiceGivesItsContractorWithAnEmptyContactWhenItHasNone()
        {
            StartedFor(8, "4");
            var address = new RecipientDataProvider(CreateContext()).Address;

            Assert.Equal("Bez kontaktów", address.Name);
            Assert.Equal("DE", address.Country);
            Assert.Equal("Hauptstrasse ", address.Street);
            Assert.Equal("7", address.HouseNumber);
            // A contractor without contacts still yields exactly one contact, with an empty name.
            var contact = Assert.Single(address.Contacts);
            Assert.Equal("", contact.Name);
        }

        [Fact]
        public void AContractorWithoutAStreetStillGivesItsAddress()
        {
            StartedFor(22, "120");
            var address = new RecipientDataProvider(CreateContext()).Address;

            Assert.Equal("Bez ulicy", address.Name);
            Assert.Equal("Kraków", address.City);
            // With no street there is nothing to split, and the house number is an empty string.
            Assert.Equal("", address.HouseNumber);
        }

        [Fact]
        public void MagDataProviderReadsTheUserTheDocumentAndTheContractorAndSavesTheOrder()
        {
            var context = CreateContext();
            // The provider is built before any StartedFor call, yet each result below follows the
            // latest command line.
            var provider = new MagDataProvider(context);

            StartedFor(7, "1");
            Assert.Equal("ADMIN", provider.GetUserName());
            Assert.Equal("WZ 7/2026", provider.GetDocumentNumber());
            // For a warehouse document the contractor name is empty, even though the document
            // points at contractor 20. Only the contractor type returns a name, and it is the
            // short one.
            Assert.Equal("", provider.GetContractorName());
            StartedFor(8, "4");
            Assert.Equal("FV 8/2026", provider.GetDocumentNumber());
            StartedFor(9, "202");
            Assert.Equal("ZK 9/2026", provider.GetDocumentNumber());
            StartedFor(20, "120");
            Assert.Equal("Kontrahent", provider.GetDocumentNumber());
            Assert.Equal("Kowalski", provider.GetContractorName());

            var order = new GarnovoOrdersInfo { WaybillNumber = "GK00000001" };
            provider.SaveOrdersToDatabase(order);
            // The stored row is the very instance passed in, and the add is followed by one
            // SaveChanges call.
            Assert.Same(order, context.GarnovoOrdersInfo.Single());
            Assert.Equal(1, context.SaveCount);
        }
    }
}
