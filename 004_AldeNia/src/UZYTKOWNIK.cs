/*
 * Maps UZYTKOWNIK rows: an ID_UZYTKOWNIKA value with two string columns.
 */
namespace AldeNia
{
    public class UZYTKOWNIK
    {
        public decimal ID_UZYTKOWNIKA { get; set; }
        public string IDENTYFIKATOR { get; set; }
        public string NAZWA { get; set; }
    }
}
