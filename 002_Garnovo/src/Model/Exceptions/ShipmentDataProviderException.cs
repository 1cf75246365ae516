/*
 * Wraps shipment data failures and keeps the original error as the inner exception for diagnosis.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Garnovo.Model.Exceptions
{
    [Serializable]
    public class ShipmentDataProviderException : Exception
    {
        public ShipmentDataProviderException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
