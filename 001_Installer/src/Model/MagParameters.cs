using SELBELIO;

namespace Installer.Model
{
    /// <summary>
    /// Parametry połączenia do bazy danych programu Wf-Mag
    /// </summary>
    internal sealed class MagParameters : MagCommand
    {
        private static MagParameters _magParameters;
        private static readonly object _instanceLock = new object();


        /// <summary>
        /// Właściwość zwracająca instancje klasy <see cref="MagParameters"/>
        /// </summary>
        public static MagParameters Instance
        {
            // Created on first access and reused for the life of the process; it holds the
            // connection settings for the program's database.
            get
            {
                lock (_instanceLock)
                {
                    return _magParameters ?? (_magParameters = new MagParameters());
                }
            }
        }
    }

}
