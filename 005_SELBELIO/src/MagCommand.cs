using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.EntityClient;

/// <summary>
/// This namespace holds classes used by the front-end apps implementing the MAG classes.
/// </summary>
namespace SELBELIO
{

    /// <summary>
    /// This class contains string representation of command line parameter along with database connection string
    /// and its components.
    /// </summary>
    public class MagCommand
    {
        #region field_and_property

        #region command_line

        /// <summary>
        /// List holds command line parameters
        /// </summary>
        protected List<string> Parameters { get; set; }

        #endregion

        #region database_connection_string

        /// <summary>
        /// SqlConnectionStringBuilder responsible for building connection string.
        /// </summary>
        private System.Data.SqlClient.SqlConnectionStringBuilder _sqlConnectionBuilder;

        /// <summary>
        /// Sql database connection string containing information under which server, database and using what credentials
        /// the program is working.
        /// </summary>
        public string SqlConnectionString
        {
            // Rebuilt on every read, so changes made to Server, Database, DatabaseUsername or
            // DatabasePassword after construction are reflected.
            get
            {
                BuildSqlStringConnection();
                return _sqlConnectionBuilder.ConnectionString;
            }
        }

        /// <summary>
        /// Stores server on which database resides.
        /// </summary>
        public string Server { get { return this._server; } set { this._server = value; } }

        /// <summary>
        /// Stores database name.
        /// </summary>
        public string Database { get { return this._database; } set { this._database = value; } }

        /// <summary>
        /// Stores username used to connect to dataase.
        /// </summary>
        public string DatabaseUsername { get { return this._username; } set { this._username = value; } }

        /// <summary>
        /// Stores password used to connect to dataase.
        /// </summary>
        public string DatabasePassword { get { return this._password; } set { this._password = value; } }
        #endregion

        #endregion

        #region constructors

        /// <summary>
        /// Element 0 of GetCommandLineArgs is the program itself, which is why the readers below
        /// start at index 1.
        /// </summary>
        public MagCommand() : this(Environment.GetCommandLineArgs()) { }

        private string _server = String.Empty;

        private string _database = String.Empty;

        private string _username = String.Empty;

        private string _password = String.Empty;

        /// <summary>
        /// Constructor building MagCommand object from string table containing
        /// command line parameters.
        /// </summary>
        /// <param name="commandLine"></param>
        public MagCommand(string[] commandLine)
        {
            // Twenty empty slots, so ReadParameters can write by position and unset positions read
            // as "". More than 20 comma-separated parameters throw ArgumentOutOfRangeException out
            // of the constructor.
            Parameters = Enumerable.Repeat("", 20).ToList();
            _sqlConnectionBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder();
            ReadMagCommandLine(commandLine);
            BuildSqlStringConnection();
        }
        #endregion

        /// <summary>
        /// This method is used to get entity constructor connection string
        /// </summary>
        /// <param name="modelName"></param>
        /// <returns></returns>
        public string GetEntityModelConnectionString(string modelName)
        {
            // Initialize the connection string builder for the
            // underlying provider.
            EntityConnectionStringBuilder entityBuilder =
              new EntityConnectionStringBuilder();

            // Set the provider name.
            entityBuilder.Provider = "System.Data.SqlClient";

            // Set the provider-specific connection string.
            entityBuilder.ProviderConnectionString = SqlConnectionString;

            // Set the Metadata location.
            entityBuilder.Metadata = @"res://*/" + modelName + @".csdl" +
              @"|res://*/" + modelName + @".ssdl" +
              @"|res://*/" + modelName + @".msl";

            return entityBuilder.ToString();
        }

        #region read_command_line_methods

        /// <summary>
        /// This method first checks if there are enough parameters in comand line to
        /// read database credentials and/or MAG parameters.
        /// </summary>
        /// <param name="commandLine"></param>
        private void ReadMagCommandLine(string[] commandLine)
        {
            CheckIfDatabaseCredentialsArePassed(commandLine);
            CheckIfMagParametersArePassed(commandLine);
        }

        /// <summary>
        /// This method checks if there are is enough parameters in command line to read database credentials.
        /// </summary>
        /// <param name="commandLine"></param>
        private void CheckIfDatabaseCredentialsArePassed(string[] commandLine)
        {
            // The second argument has the form server,database,user,password. A missing or empty
            // argument leaves all four fields as empty strings.
            if (commandLine.Length > 1 && !String.IsNullOrEmpty(commandLine[1]))
            {
                string[] databaseCredentials = commandLine[1].Split(',');
                ReadDatabaseCredentials(databaseCredentials);
            }
        }

        private void CheckIfMagParametersArePassed(string[] commandLine)
        {
            // The third argument is a comma-separated list whose positions map to Parameters
            // indexes.
            if (commandLine.Length > 2 && !String.IsNullOrEmpty(commandLine[2]))
            {
                string[] parametersTable = commandLine[2].Split(',');
                ReadParameters(parametersTable);
            }
        }

        /// <summary>
        /// This method reads table of database credentials passed in command line, to store them separetly
        /// for the future use.
        /// </summary>
        /// <param name="databaseCredentials"></param>
        private void ReadDatabaseCredentials(string[] databaseCredentials)
        {
            // because there are 4 database credentials
            if (databaseCredentials.Length != 4) { return; }

            this.Server = databaseCredentials[0];
            this.Database = databaseCredentials[1];
            this.DatabaseUsername = databaseCredentials[2];
            this.DatabasePassword = databaseCredentials[3];
        }
        /// <summary>
        /// This method is reading table of parameters passed in comand line and stored in a Parameters List table.
        /// </summary>
        /// <param name="parametersTable"></param>
        private void ReadParameters(string[] parametersTable)
        {
            for (var i = 0; i < parametersTable.Length; i++)
            {
                // Empty entries are skipped but still use up their index. So "a,,c" sets positions
                // 0 and 2 and leaves position 1 as "".
                if (!String.IsNullOrEmpty(parametersTable[i]))
                { Parameters[i] = parametersTable[i]; }
            }
        }
        #endregion

        #region sql_connection_methods

        /// <summary>
        /// This method is building sql type connection string.
        /// </summary>
        private void BuildSqlStringConnection()
        {
            // A new builder each time, so no key from an earlier build survives. SQL
            // authentication is forced, and the user and password are always sent.
            _sqlConnectionBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder();
            _sqlConnectionBuilder.IntegratedSecurity = false;
            _sqlConnectionBuilder.DataSource = Server;
            _sqlConnectionBuilder.InitialCatalog = Database;
            _sqlConnectionBuilder.UserID = DatabaseUsername;
            _sqlConnectionBuilder.Password = DatabasePassword;
        }

        #endregion
    }
}
