/*
 * Reads the installer settings from config.xml into a ConfigurationParameters object as soon as a
 * reader is constructed, so any load or parse error comes out of the constructor. The window title
 * and welcome text come from Parameters elements. The list of script-to-operation pairs comes from
 * SqlOperation elements found anywhere under the root.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Installer.Model
{
    /// <summary>
    /// Klasa dostarczająca parametrów konfiguracyjnych z pliku XML
    /// </summary>
    public class ConfigurationReader
    {
        /// <summary>
        /// A relative file name, so it is resolved against the process's current directory.
        /// </summary>
        public const string XmlConfigurationPath = "config.xml";
        public ConfigurationParameters ConfigurationParameters { get; private set; }

        public ConfigurationReader()
        {
            ConfigurationParameters = new ConfigurationParameters();
            SetConfigurationParameters();
        }
        /// <summary>
        /// Metoda ustawia parametry konfiguracyjne
        /// </summary>
        private void SetConfigurationParameters()
        {
            // The list is created before loading, so it is empty rather than null when no
            // SqlOperation element is found.
            ConfigurationParameters.SqlOperations = new List<SqlOperationParameter>();
            XDocument xdoc = XDocument.Load(XmlConfigurationPath);
            if (xdoc.Root != null)
            {
                // The root itself counts if it is named Parameters; with several such elements,
                // the last one that holds Title or WelcomeMessage wins.
                var xElementOperation = xdoc.Root.DescendantsAndSelf("Parameters");
                foreach (var xElement in xElementOperation)
                {
                    var title = xElement.Element("Title");
                    if (title != null)
                    {
                        ConfigurationParameters.Title = title.Value;
                    }
                    var welcomeMessage = xElement.Element("WelcomeMessage");
                    if (welcomeMessage != null)
                    {
                        ConfigurationParameters.WelcomeMessage = welcomeMessage.Value;
                    }
                }
            }
            if (xdoc.Root != null)
            {
                var xElementOperation = xdoc.Root.Descendants("SqlOperation");
                foreach (var xElement in xElementOperation)
                {
                    var sqlCommandFileName = xElement.Element("SqlCommandFilename");
                    var operationFileName = xElement.Element("OperationFilename");
                    // An entry missing either child is skipped silently; an empty child still
                    // produces an entry with an empty name.
                    if (sqlCommandFileName != null && operationFileName != null)
                    {
                        var sqlOperationParameter = new SqlOperationParameter
                        {
                            SqlCommandFileName = sqlCommandFileName.Value,
                            OperationFileName = operationFileName.Value
                        };
                        ConfigurationParameters.SqlOperations.Add(sqlOperationParameter);
                    }
                }
            }
        }
    }
}
