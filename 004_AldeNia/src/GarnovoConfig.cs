namespace AldeNia
{
    /// <summary>
    /// Courier account settings row; Password is kept as plain string in this table.
    /// </summary>
    public class GarnovoConfig
    {
        /// <summary>
        /// Byte key limits the table to at most 256 distinct identifiers.
        /// </summary>
        public byte Id { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string LetterPrefix { get; set; }
    }
}
