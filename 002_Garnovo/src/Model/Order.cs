/*
 * Holds one shipment order as plain values: parcel details, cash-on-delivery and insurance
 * amounts, sender and receiver address blocks, a product symbol and a list of addon symbols.
 */
using System.Collections.Generic;

namespace Garnovo.Model
{
    class Order
    {
        /// <summary>
        /// Every value, including dates, amounts and dimensions, is kept as a string. Any parsing
        /// or formatting therefore happens in the code that fills or reads this object.
        /// </summary>
        public string SentDate { get; set; }
        public string CodAmount { get; set; }
        public string CodAccount { get; set; }
        public string InsuranceAmount { get; set; }
        public string DeclaredValue { get; set; }
        public string PaymentType { get; set; }
        public string Content { get; set; }
        public string Length { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public string NumberOfParcels { get; set; }
        public string Comments { get; set; }

        /// <summary>
        /// The sender and receiver blocks have the same ten fields in the same order.
        /// </summary>
        public string SenderName { get; set; }
        public string SenderStreet { get; set; }
        public string SenderHouseNumber { get; set; }
        public string SenderApartmentNumber { get; set; }
        public string SenderPostalCode { get; set; }
        public string SenderCity { get; set; }
        public string SenderCountry { get; set; }
        public string SenderContactPerson { get; set; }
        public string SenderPhone { get; set; }
        public string SenderEmail { get; set; }

        public string ReceiverName { get; set; }
        public string ReceiverStreet { get; set; }
        public string ReceiverHouseNumber { get; set; }
        public string ReceiverApartmentNumber { get; set; }
        public string ReceiverPostalCode { get; set; }
        public string ReceiverCity { get; set; }
        public string ReceiverCountry { get; set; }
        public string ReceiverContactPerson { get; set; }
        public string ReceiverPhone { get; set; }
        public string ReceiverEmail { get; set; }

        public string ProductSymbol { get; set; }
        /// <summary>
        /// The list is not created here, so it stays null until a caller assigns one.
        /// </summary>
        public List<string> AddonsSymbol { get; set; }
    }
}
