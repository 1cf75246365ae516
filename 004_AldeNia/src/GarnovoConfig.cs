/*
 * Holds one GarnovoConfig row for Entity Framework. It stores login data and an API key, followed
 * by sender and payment settings, all as strings.
 */
namespace AldeNia
{
    public class GarnovoConfig
    {
        /// <summary>
        /// By EF convention, a property named Id becomes the key. Because it is a byte, at most 256
        /// distinct rows can exist.
        /// </summary>
        public byte Id { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string LetterPrefix { get; set; }
        public string ApiKey { get; set; }
        /// <summary>
        /// Sender address and the delivery options saved by the configuration window.
        /// </summary>
        public string SenderName { get; set; }
        public string SenderStreet { get; set; }
        public string SenderHouseNumber { get; set; }
        public string SenderApartmentNumber { get; set; }
        public string SenderZipCode { get; set; }
        public string SenderCity { get; set; }
        public string SenderCountry { get; set; }
        public string SenderContactName { get; set; }
        public string SenderContactPhone { get; set; }
        public string SenderContactEmail { get; set; }
        public string BankAccountNumber { get; set; }
        /// <summary>
        /// PaymentType is free text, and this class enforces no set of allowed values.
        /// </summary>
        public string PaymentType { get; set; }
    }
}
