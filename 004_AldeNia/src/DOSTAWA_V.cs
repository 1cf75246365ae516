/*
 * Maps DOSTAWA_V rows for Entity Framework. An ID_DOSTAWY value comes with nullable identifiers
 * that match ZAMOWIENIE, DOKUMENT_MAGAZYNOWY and KONTRAHENT by value only, plus plain string
 * columns.
 */
namespace AldeNia
{
    using System;

    public class DOSTAWA_V
    {
        public decimal ID_DOSTAWY { get; set; }
        public Nullable<decimal> ID_MIEJSCA_DOSTAWY { get; set; }
        public Nullable<decimal> ID_ZAMOWIENIA { get; set; }
        public Nullable<decimal> ID_DOK_MAGAZYNOWEGO { get; set; }
        public Nullable<decimal> ID_FORMY_DOSTAWY { get; set; }
        public string NAZWA_FORMY { get; set; }
        public Nullable<decimal> ID_KONTRAHENTA { get; set; }
        public string SYM_KRAJU { get; set; }
        public string KOD_POCZTOWY { get; set; }
        public string MIEJSCOWOSC { get; set; }
        public string ULICA_LOKAL { get; set; }
        public string FIRMA { get; set; }
        public string TEL { get; set; }
    }
}
