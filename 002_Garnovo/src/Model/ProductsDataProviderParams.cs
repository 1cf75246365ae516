namespace Garnovo.Model
{
    /// <summary>
    /// Form values of a pricing request; Export and Import are the recipient's and the sender's
    /// country codes.
    /// </summary>
    class ProductsDataProviderParams
    {
        public string Weight { get; set; }
        public string Lenght { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
        public string ClientId { get; set; }
        public string Count { get; set; }
        public string Delivery { get; set; }
        public string Export { get; set; }
        public string Import { get; set; }
    }
}
