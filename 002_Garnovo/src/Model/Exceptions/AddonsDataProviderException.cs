/*
 * Wraps failures from loading addons, keeping the original error as the inner exception.
 */
using System;

namespace Garnovo.Model.Exceptions
{
    [Serializable]
    public class AddonsDataProviderException : Exception
    {
        public AddonsDataProviderException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
