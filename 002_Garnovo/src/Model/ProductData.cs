namespace Garnovo.Model
{
    /// <summary>
    /// One courier service offered for the shipment, filled from the products service JSON by
    /// property name. Price_net stays text as the service sends it.
    /// </summary>
    public class ProductData
    {
        public string Symbol { get; set; }
        public string Courier { get; set; }
        public string Product { get; set; }
        public string Price_net { get; set; }
        public decimal FuelPrice { get; set; }
    }
}
