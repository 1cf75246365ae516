/*
 * Exposes positional command-line values through one shared instance. Index 0 is parsed as an
 * object id, index 1 as a user id, and index 2 is matched against fixed text codes to choose a
 * document type. Instance builds a default object on first use, and SetNewCommandLine swaps in one
 * built from given arguments, so later reads of Instance see those arguments.
 */
using SELBELIO;
using Garnovo.Model;

namespace Garnovo
{
   internal sealed class MagParameters: MagCommand
   {
      private const int _objectIdParameterIndex = 0;
      private const int _userIdParameterIndex = 1;
      private const int _documentTypeParameterIndex = 2;

      private const string _warehouseDocumentId = "1";
      private const string _invoiceId = "4";
      private const string _orderId = "202";
      private const string _contractorId = "120";

      /// <summary>
      /// Guards the lazy creation in Instance so that concurrent first reads build only one object.
      /// </summary>
      private static readonly object _instanceLock = new object();

      private static MagParameters _magParameters;

      public static MagParameters Instance
      {
         get
         {
            lock (_instanceLock)
            {
               // The object is created once and then reused until SetNewCommandLine replaces it.
               return _magParameters ?? (_magParameters = new MagParameters());
            }
         }
      }

      private MagParameters() { }

      private MagParameters(string[] commandLine): base(commandLine) { }

      public static void SetNewCommandLine(string[] commandLine)
      {
         _magParameters = new MagParameters(commandLine);
      }

      public int UserId
      {
         get
         {
            // int.Parse throws on non-numeric text; for example "12" gives 12 and "abc" raises
            // FormatException.
            return int.Parse(Parameters[_userIdParameterIndex]);
         }
      }

      public int ObjectId
      {
         get
         {
            return int.Parse(Parameters[_objectIdParameterIndex]);
         }
      }

      public MagDocumentType DocumentType
      {
         get
         {
            // Codes are compared as exact strings, so "04" or " 4" fall through to Unknown.
            switch (Parameters[_documentTypeParameterIndex])
            {
               case _warehouseDocumentId:
                  return MagDocumentType.WarehouseDocument;
               case _invoiceId:
                  return MagDocumentType.Invoice;
               case _orderId:
                  return MagDocumentType.Order;
               case _contractorId:
                  return MagDocumentType.Contractor;
               default:
                  return MagDocumentType.Unknown;
            }
         }
      }
   }
}
