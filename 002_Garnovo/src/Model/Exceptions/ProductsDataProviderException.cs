/*
 * Wraps product data failures, keeping the original error as the inner exception. Addon request
 * start-up failures also use it.
 */
using System;

namespace Garnovo.Model.Exceptions
{
    [Serializable]
    public class ProductsDataProviderException : Exception
    {
        public ProductsDataProviderException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
