/*
 * Maps KONTAKT rows for Entity Framework. ID_KONTRAHENTA links a row to a KONTRAHENT by value
 * only, and DOMYSLNY is a nullable byte.
 */
namespace AldeNia
{
    using System;

    public class KONTAKT
    {
        public decimal ID_KONTAKTU { get; set; }
        public Nullable<decimal> ID_KONTRAHENTA { get; set; }
        public string NAZWISKO { get; set; }
        public string IMIE { get; set; }
        public string TEL { get; set; }
        public string TEL_KOM { get; set; }
        public string E_MAIL { get; set; }
        public Nullable<byte> DOMYSLNY { get; set; }
    }
}
