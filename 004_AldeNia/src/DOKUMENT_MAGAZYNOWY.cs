/*
 * Holds one DOKUMENT_MAGAZYNOWY row for Entity Framework through GarnovoContext. It has no
 * navigation properties, so callers join it to other entities by matching identifier values.
 */
namespace AldeNia
{
    using System;

    public class DOKUMENT_MAGAZYNOWY
    {
        public decimal ID_DOK_MAGAZYNOWEGO { get; set; }
        public Nullable<decimal> ID_KONTRAHENTA { get; set; }
        public Nullable<decimal> ID_MAGAZYNU { get; set; }
        /// <summary>
        /// Null means no DOKUMENT_HANDLOWY is referenced. The name matches
        /// DOKUMENT_HANDLOWY.ID_DOKUMENTU_HANDLOWEGO, but the EF model declares no relationship
        /// that ties the two.
        /// </summary>
        public Nullable<decimal> ID_DOKUMENTU_HANDLOWEGO { get; set; }
        public Nullable<decimal> ID_OST_KOREKTY { get; set; }
        public Nullable<decimal> ID_DOK_ORYGINALNEGO { get; set; }
        public Nullable<decimal> ID_DOK_KORYGOWANEGO { get; set; }
        public Nullable<decimal> ID_TYPU { get; set; }
        public Nullable<decimal> ID_MAGAZYNU_DOCELOWEGO { get; set; }
        public Nullable<decimal> ID_UZYTKOWNIKA { get; set; }
        public Nullable<decimal> ID_ZLECENIA { get; set; }
        public Nullable<decimal> ID_PRACOWNIKA { get; set; }
        public byte TRYBREJESTRACJI { get; set; }        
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
        /// <summary>
        /// ODCHYLKA is a non-nullable decimal, so it saves 0m unless a caller sets it.
        /// </summary>
        public decimal ODCHYLKA { get; set; }
        public string WYROZNIK { get; set; }
        public Nullable<decimal> ID_ETYKIETY { get; set; }
        public string NUMER { get; set; }
    }
}
