/*
 * Wraps a failure from starting or killing a companion application, keeping the original as the
 * inner exception.
 */
using System;

namespace Garnovo.Model.Exceptions
{
    [Serializable]
    public class ApplicationsManagerException : Exception
    {
        public ApplicationsManagerException(string message, Exception inner)
            : base(message, inner)
        { }
    }
}
