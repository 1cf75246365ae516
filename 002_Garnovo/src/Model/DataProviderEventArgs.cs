using System;
using System.Collections.Generic;

namespace Garnovo.Model
{
    /// <summary>
    /// Result of a products download: the list, or the exception that stopped it.
    /// </summary>
    class ProductsDataProviderEventArgs : EventArgs
    {
        public ProductsDataProviderEventArgs(List<ProductData> products, Exception dataProviderException)
        {
            Products = products;
            DataProviderException = dataProviderException;
        }

        public List<ProductData> Products { get; private set; }
        public Exception DataProviderException { get; private set; }
    }

    /// <summary>
    /// Result of an addons download: the list, or the exception that stopped it.
    /// </summary>
    class AddonsDataProviderEventArgs : EventArgs
    {
        public AddonsDataProviderEventArgs(List<AddonData> addons, Exception dataProviderException)
        {
            Addons = addons;
            DataProviderException = dataProviderException;
        }

        public List<AddonData> Addons { get; private set; }
        public Exception DataProviderException { get; private set; }
    }
}
