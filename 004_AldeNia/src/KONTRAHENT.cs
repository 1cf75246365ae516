/*
 * Maps KONTRAHENT rows for Entity Framework. Its ID_KONTRAHENTA is the value that KONTAKT,
 * DOSTAWA_V, ZAMOWIENIE and both document classes hold in their own ID_KONTRAHENTA.
 */
namespace AldeNia
{
    public class KONTRAHENT
    {
        public decimal ID_KONTRAHENTA { get; set; }
        public string NAZWA { get; set; }
        public string SYM_KRAJU { get; set; }
        public string NAZWA_PELNA { get; set; }
        public string KOD_POCZTOWY { get; set; }
        public string MIEJSCOWOSC { get; set; }
        public string ULICA_LOKAL { get; set; }
        public string ADRES_EMAIL { get; set; }
        /// <summary>
        /// This and AKCYZA_ZWOLNIONY are non-nullable bytes, so new instances save 0 unless they
        /// are set.
        /// </summary>
        public byte UTWORZONY_W_SYSTEMIE_ZEWNETRZNYM { get; set; }
        public string NR_AKCYZOWY { get; set; }
        public byte AKCYZA_ZWOLNIONY { get; set; }
        public string TELEFON_FIRMOWY { get; set; }
    }
}
