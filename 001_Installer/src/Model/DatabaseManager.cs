using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.SqlClient;

namespace Installer.Model
{
    /// <summary>
    /// klasa zarządzająca zmianami w bazie danych
    /// </summary>
    public class DatabaseManager
    {
        private readonly ConfigurationParameters _configurationParameters;
        private readonly InstallerContext _context;
        private string _instalationPath;

        /// <summary>
        /// The context and configuration are captured here, so MagParameters must already hold the
        /// connection settings.
        /// </summary>
        public DatabaseManager()
        {
            _context = InstallerFactory.InstallerContext;
            _configurationParameters = InstallerFactory.ConfigurationParameters;
        }
        /// <summary>
        /// Metoda zwraca ściezkę instalacji aplikacji jeśli znajduje się ona w bazie danych
        /// </summary>
        /// <returns>Ścierzka instalacji</returns>
        public string ReturnPathIfExist()
        {
            // First() throws when the configuration lists no SqlOperation. Only the first
            // operation file is used to find the path.
            string operationFile = _configurationParameters.SqlOperations.First().OperationFileName;
            // EndsWith becomes a LIKE search, so any operation whose path ends with a backslash and
            // the file name matches, whatever the folder.
            string path = _context.MAG_OPERACJE_DODATKOWE.Where(operation => operation.SCIEZKA.EndsWith("\\" + operationFile))
                .Select(operation => operation.SCIEZKA).FirstOrDefault();
            if (!String.IsNullOrEmpty(path))
            {
                // Strips the file name: "C:\App\mod.exe" becomes "C:\App". A stored path without a
                // backslash makes Remove throw.
                path = path.Remove(path.LastIndexOf("\\", StringComparison.Ordinal));
            }
            return path;
        }
        /// <summary>
        /// Metoda wykonująca operacje SQL
        /// </summary>
        public void ExecuteSqlOperations(string instalationPath)
        {
            _instalationPath = instalationPath;
            // Removal runs first, so the scripts write into a table without this module's earlier
            // rows.
            RemoveExistingOperations();
            ExecuteSqlQueries();
        }
        /// <summary>
        /// Metoda usuwająca istniejące już operacje SQL
        /// </summary>
        public void RemoveExistingOperations()
        {
            foreach (var sqlOperationParameter in _configurationParameters.SqlOperations)
            {
                var operations = _context.MAG_OPERACJE_DODATKOWE.Where(operation => operation.SCIEZKA.EndsWith("\\" + sqlOperationParameter.OperationFileName));
                foreach (var operation in operations)
                {
                    _context.MAG_OPERACJE_DODATKOWE.Remove(operation);
                }
                _context.SaveChanges();
            }
        }
        /// <summary>
        /// Metoda wykonująca operacje SQL
        /// </summary>
        public void ExecuteSqlQueries()
        {
            // Every file in the sql folder runs, in the order the file system returns them,
            // including files not listed in the configuration.
            IEnumerable<string> files = Directory.EnumerateFiles(Environment.CurrentDirectory + "\\sql"); 

            foreach (var file in files)
            {
                string[] filenameTable = file.Split(new char[] {'\\'});
                string sqlCommandFileName = filenameTable.Last();

                string operationFileName = _configurationParameters.SqlOperations.Where(
                    sqlOperation => sqlOperation.SqlCommandFileName == sqlCommandFileName)
                    .Select(sqlOperation => sqlOperation.OperationFileName).FirstOrDefault();

                if (!String.IsNullOrEmpty(operationFileName))
                {
                    // A script listed in the configuration receives @path; other scripts run
                    // without parameters. File names are matched case-sensitively.
                    _context.Database.ExecuteSqlCommand(File.ReadAllText(file),GetPathParameter(operationFileName));
                }
                else
                {
                    _context.Database.ExecuteSqlCommand(File.ReadAllText(file));
                }
            }

            _context.SaveChanges();
        }
        /// <summary>
        /// Metoda zwraca parametr ścierzki instalacji do zapisu w bazie danych
        /// </summary>
        /// <param name="filename">Nazwa pliku z operacją sql</param>
        /// <returns>Path parametr</returns>
        private SqlParameter GetPathParameter(string filename)
        {
            // Example: "C:\App" and "mod.exe" give "C:\App\mod.exe". An install path ending in a
            // backslash gives a double backslash.
            string path = _instalationPath + "\\" + filename;
            return new SqlParameter("path",path);
        }
    }
}
