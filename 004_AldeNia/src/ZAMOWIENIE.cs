/*
 * Maps ZAMOWIENIE rows for Entity Framework and shares most columns with DOKUMENT_HANDLOWY. It
 * lacks ID_MAGAZYNU, ID_TYPU, ID_DOK_ORYGINALNEGO and ID_DOK_KORYGOWANEGO, and adds ODCHYLKA and
 * OP_OSOBA_ZLECAJACA.
 */
namespace AldeNia
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Pins the table name to ZAMOWIENIE. Without it, EF6's pluralizing convention would derive a
    /// different table name from the class, and queries would target a table that does not match.
    /// </summary>
    [Table("ZAMOWIENIE")]
    public class ZAMOWIENIE
    {
        public decimal ID_ZAMOWIENIA { get; set; }
        public Nullable<decimal> ID_OST_KOREKTY { get; set; }
        public Nullable<decimal> ID_KONTRAHENTA { get; set; }
        public Nullable<decimal> ID_PLATNIKA { get; set; }
        public decimal ID_FIRMY { get; set; }
        public Nullable<decimal> ID_PRACOWNIKA { get; set; }
        public byte TRYBREJESTRACJI { get; set; }
        public decimal ODCHYLKA { get; set; }
        public string OP_OSOBA_ZLECAJACA { get; set; }
        public byte DOK_WAL { get; set; }
        public Nullable<decimal> ID_UZYTKOWNIKA { get; set; }
        public Nullable<byte> MP { get; set; }
        public string POLE1 { get; set; }
        public string POLE2 { get; set; }
        public string POLE3 { get; set; }
        public string POLE4 { get; set; }
        public string POLE5 { get; set; }
        public string POLE6 { get; set; }
        public string POLE7 { get; set; }
        public string POLE8 { get; set; }
        public string POLE9 { get; set; }
        public string POLE10 { get; set; }
        public Nullable<decimal> ID_ETYKIETY { get; set; }
        public decimal PRZELICZNIK_WAL_PZ { get; set; }
        public string WYROZNIK { get; set; }
        public string NUMER { get; set; }
    }
}
