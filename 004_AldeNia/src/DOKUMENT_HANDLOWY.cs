/*
 * Holds one DOKUMENT_HANDLOWY row for Entity Framework, reached through the DOKUMENT_HANDLOWY set
 * on GarnovoContext. The class declares no navigation properties, so EF infers no relationships
 * from it. Other entities are matched only by equal identifier values, for example ID_KONTRAHENTA
 * against KONTRAHENT.ID_KONTRAHENTA.
 */
namespace AldeNia
{
    using System;

    public class DOKUMENT_HANDLOWY
    {
        public decimal ID_DOKUMENTU_HANDLOWEGO { get; set; }
        public Nullable<decimal> ID_MAGAZYNU { get; set; }
        public Nullable<decimal> ID_OST_KOREKTY { get; set; }
        public Nullable<decimal> ID_DOK_ORYGINALNEGO { get; set; }
        public Nullable<decimal> ID_DOK_KORYGOWANEGO { get; set; }
        public Nullable<decimal> ID_TYPU { get; set; }
        public Nullable<decimal> ID_KONTRAHENTA { get; set; }
        public Nullable<decimal> ID_PLATNIKA { get; set; }
        /// <summary>
        /// ID_FIRMY is not nullable, unlike most identifiers here. A new instance left unset saves
        /// 0, and EF treats the column as required.
        /// </summary>
        public decimal ID_FIRMY { get; set; }
        public Nullable<decimal> ID_PRACOWNIKA { get; set; }
        public byte TRYBREJESTRACJI { get; set; }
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
