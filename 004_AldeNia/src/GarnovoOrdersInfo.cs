/*
 * Holds one GarnovoOrdersInfo row for Entity Framework with receiver and sender fields, chosen
 * services, parcel values, tracking fields, and invoice and payment status. Most values are
 * strings, including amounts, weights, dimensions, parcel count and DeliveredDate. Only
 * TotalPrice, SentDate and CreatedDate are typed, so any parsing or formatting happens in the code
 * that reads or writes the rest.
 */
namespace AldeNia
{
    using System;

    public class GarnovoOrdersInfo
    {
        public int OrderID { get; set; }
        public string CodAccount { get; set; }
        /// <summary>
        /// CodAmount is kept as text. A value such as "12.50" is stored exactly as given, and it
        /// must be parsed before sums or comparisons, with the culture's decimal separator in mind.
        /// </summary>
        public string CodAmount { get; set; }
        public string Comments { get; set; }
        public string Content { get; set; }
        public string DeclaredValue { get; set; }
        public string Dimensions { get; set; }
        public string InsuranceAmount { get; set; }
        public string LabelLink { get; set; }
        public string NumberOfParcels { get; set; }
        public string PaymentType { get; set; }
        public string ReceiverAdress { get; set; }
        public string ReceiverContactName { get; set; }
        public string ReceiverCountry { get; set; }
        public string ReceiverEmail { get; set; }
        public string ReceiverName { get; set; }
        public string ReceiverPhoneNumber { get; set; }
        public string SelectedAdditionalService { get; set; }
        public string SelectedBaseService { get; set; }
        /// <summary>
        /// SentDate and CreatedDate are nullable DateTime columns, but DeliveredDate is a string.
        /// Only the first two can be compared or sorted as dates in a query.
        /// </summary>
        public Nullable<System.DateTime> SentDate { get; set; }
        public string Status { get; set; }
        public string StatusInformation { get; set; }
        public string WaybillNumber { get; set; }
        public string Weight { get; set; }
        public string UserName { get; set; }
        public string DocumentNumber { get; set; }
        /// <summary>
        /// TotalPrice is the only numeric amount. Null here means no price was stored, which is
        /// distinct from 0.
        /// </summary>
        public Nullable<decimal> TotalPrice { get; set; }
        public string DeliveredDate { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public string PaymentStatus { get; set; }
        public string Invoice { get; set; }
        public string PreliminaryInvoice { get; set; }
        public string SenderAdress { get; set; }
        public string SenderContactName { get; set; }
        public string SenderCountry { get; set; }
        public string SenderEmail { get; set; }
        public string SenderName { get; set; }
        public string SenderPhoneNumber { get; set; }
    }
}
