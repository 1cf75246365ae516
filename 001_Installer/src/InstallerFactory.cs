/*
 * Central static access point that hands out the installer's view-model, view service, database
 * context, configuration and database manager. Only the configuration is cached after its first
 * read; the context and the manager are kept only when assigned through their setters. A new
 * DatabaseManager reads InstallerContext and ConfigurationParameters from here, so the connection
 * values on MagParameters.Instance must already be set when the manager is requested.
 */
using Installer.Model;
using Installer.ViewModel;

namespace Installer
{
    public class InstallerFactory
    {
        private static InstallerContext _installerContext;
        private static ConfigurationParameters _configurationParameters;
        private static DatabaseManager _databaseManager;

        /// <summary>
        /// Gets the main <see cref="MainViewModel"/> ViewModel property.
        /// </summary>
        public static MainViewModel MainViewModel
        {
            // A new view-model is created on every read.
            get { return new MainViewModel(); }
        }
        /// <summary>
        /// Gets the View service.
        /// </summary>
        public static IViewService ViewService
        {
            get { return new ViewService(); }
        }
        /// <summary>
        /// Gets the Entity Framework DbContext.
        /// </summary>
        public static InstallerContext InstallerContext
        {
            get
            {
                // With no value set, each read builds a fresh context from
                // MagParameters.Instance.SqlConnectionString and does not store it.
                return _installerContext
                       ?? new InstallerContext(MagParameters.Instance.SqlConnectionString);
            }
            set { _installerContext = value; }
        }
        /// <summary>
        /// Właściwość dostarczająca parametrów konfiguracyjnych
        /// </summary>
        public static ConfigurationParameters ConfigurationParameters
        {
            get
            {
                // The first read loads config.xml through ConfigurationReader, and later reads
                // return that same object.
                if (_configurationParameters == null)
                {
                    _configurationParameters = new ConfigurationReader().ConfigurationParameters;
                    return _configurationParameters;
                }
                else
                {
                    return _configurationParameters;
                }
            }
            set { _configurationParameters = value; }
        }
        /// <summary>
        /// Właściwość zwracająca manager bazy danych
        /// </summary>
        public static DatabaseManager DatabaseManager
        {
            get
            {
                return _databaseManager
                      ?? new DatabaseManager();
            }
            set { _databaseManager = value; }
        }
    }
}
