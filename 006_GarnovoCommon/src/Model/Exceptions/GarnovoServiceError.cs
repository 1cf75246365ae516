using System;

namespace GarnovoCommon.Model.Exceptions
{
    /// <summary>
    /// Odmowa serwisu Garnovo.pl; komunikat to tekst błędu zwrócony przez serwis.
    /// </summary>
    [Serializable]
    public class GarnovoServiceError : Exception
    {
        public GarnovoServiceError(string message)
            : base(message)
        {
        }
    }
}
