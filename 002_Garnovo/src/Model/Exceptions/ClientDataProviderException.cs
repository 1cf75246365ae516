/*
 * Wraps client data loading failures, keeping the original error as the inner exception.
 */
using System;

namespace Garnovo.Model.Exceptions
{
    [Serializable]
    public class ClientDataProviderException : Exception
    {
        public ClientDataProviderException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
