/*
 * Reads display data for the record the program was opened for, and stores sent orders, all
 * through one GarnovoContext. Every lookup is keyed by values from the shared
 * MagParameters.Instance: UserId picks the user, and DocumentType picks which table ObjectId is
 * looked up in. Each query returns one column of the first matching row, or null when no row
 * matches.
 */
using System.Linq;
using AldeNia;

namespace Garnovo.Model
{
    internal class MagDataProvider
    {
        private readonly GarnovoContext _context;

        public MagDataProvider(GarnovoContext context)
        {
            _context = context;
        }

        public string GetUserName()
        {
            return _context.UZYTKOWNIK
                           .Where(user => user.ID_UZYTKOWNIKA == MagParameters.Instance.UserId)
                           .Select(user => user.IDENTYFIKATOR)
                           .FirstOrDefault();
        }

        /// <summary>
        /// The table searched depends on DocumentType; invoices, orders and warehouse documents
        /// each return the NUMER column of the row whose id equals ObjectId.
        /// </summary>
        public string GetDocumentNumber()
        {
            switch (MagParameters.Instance.DocumentType)
            {
                case MagDocumentType.Invoice:
                    {
                        return _context.DOKUMENT_HANDLOWY
                                       .Where(document => document.ID_DOKUMENTU_HANDLOWEGO == MagParameters.Instance.ObjectId)
                                       .Select(document => document.NUMER)
                                       .FirstOrDefault();
                    }
                case MagDocumentType.Order:
                    {
                        return _context.ZAMOWIENIE
                                       .Where(document => document.ID_ZAMOWIENIA == MagParameters.Instance.ObjectId)
                                       .Select(document => document.NUMER)
                                       .FirstOrDefault();
                    }
                case MagDocumentType.WarehouseDocument:
                    {
                        return _context.DOKUMENT_MAGAZYNOWY
                                       .Where(document => document.ID_DOK_MAGAZYNOWEGO == MagParameters.Instance.ObjectId)
                                       .Select(document => document.NUMER)
                                       .FirstOrDefault();
                    }
                // Any other type, including Contractor, gets a fixed label instead of a number.
                default:
                    return "Kontrahent";
            }
        }

        public string GetContractorName()
        {
            if (MagParameters.Instance.DocumentType == MagDocumentType.Contractor)
            {
                return _context.KONTRAHENT
                               .Where(contractor => contractor.ID_KONTRAHENTA == MagParameters.Instance.ObjectId)
                               .Select(contractor => contractor.NAZWA)
                               .FirstOrDefault();
            }

            // For document types the contractor name is left empty rather than null.
            return string.Empty;
        }

        public void SaveOrdersToDatabase(GarnovoOrdersInfo order)
        {

            // Adds one row and commits at once, so each order is stored in its own SaveChanges
            // call.
            _context.GarnovoOrdersInfo.Add(order);
            _context.SaveChanges();
        }
    }
}
