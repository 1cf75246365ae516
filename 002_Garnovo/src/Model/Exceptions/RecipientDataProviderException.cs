/*
 * Exception that carries a message and the underlying exception behind a recipient data failure.
 */
using System;

namespace Garnovo.Model.Exceptions
{
    [Serializable]
    public class RecipientDataProviderException : Exception
    {
        public RecipientDataProviderException(string message, Exception innerException) : base(message, innerException)
        {

        }
    }
}
