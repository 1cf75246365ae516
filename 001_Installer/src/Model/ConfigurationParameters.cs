using System.Collections.Generic;

namespace Installer.Model
{
    /// <summary>
    /// Klasa przechowujace parametry konfiguracyjne
    /// </summary>
    public class ConfigurationParameters
    {
        /// <summary>
        /// Nazwa pliku z operacją SQL i ścierzka instalacji dodawana do parametrów operacji
        /// </summary>
        public List<SqlOperationParameter> SqlOperations { get; set; }
        /// <summary>
        /// Tytuł okna instalatora
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Wiadomość powitalna
        /// </summary>
        public string WelcomeMessage { get; set; }
    }
}
