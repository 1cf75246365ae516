/*
 * Checks how MagCommand reads a host command line, where the second argument carries four
 * comma-separated connection details and the third a comma list of parameters, and how it builds
 * SQL and entity connection strings from them.
 */
using System;
using System.Data.EntityClient;
using System.Data.SqlClient;
using SELBELIO;
using Xunit;

namespace Tests.SELBELIO
{
    public class MagCommandTests
    {
        private class TestMagCommand : MagCommand
        {
            public TestMagCommand(string[] commandLine) : base(commandLine) { }
            /// <summary>
            /// Parameters is protected, so this wrapper exposes it to the tests by index.
            /// </summary>
            public string Parameter(int index) { return Parameters[index]; }
        }

        [Fact]
        public void ReadsCredentialsAndParametersFromTheHostsCommandLine()
        {
            // Argument 0 is skipped; argument 1 splits into server, database, user and password,
            // and argument 2 into parameters, where the empty slot between commas stays an empty
            // string.
            var command = new TestMagCommand(new[] { "Garnovo.exe", "srv\\SQL,MAGDB,sa,secret", "15,3,,202" });

            Assert.Equal("srv\\SQL", command.Server);
            Assert.Equal("MAGDB", command.Database);
            Assert.Equal("sa", command.DatabaseUsername);
            Assert.Equal("secret", command.DatabasePassword);
            Assert.Equal("15", command.Parameter(0));
            Assert.Equal("3", command.Parameter(1));
            Assert.Equal("", command.Parameter(2));
            Assert.Equal("202", command.Parameter(3));
        }

        [Fact]
        public void IgnoresAWrongCountOfCredentials()
        {
            // Three fields instead of four leave Server and Database empty rather than partly
            // filled.
            var command = new TestMagCommand(new[] { "Garnovo.exe", "srv,MAGDB,sa" });

            Assert.Equal("", command.Server);
            Assert.Equal("", command.Database);
        }

        [Fact]
        public void BuildsSqlAndEntityConnectionStrings()
        {
            var command = new TestMagCommand(new[] { "Garnovo.exe", "srv,MAGDB,sa,secret" });
            // Changing Database after construction shows up in both strings, so they follow the
            // current property values.
            command.Database = "OTHER";

            var sql = new SqlConnectionStringBuilder(command.SqlConnectionString);
            Assert.Equal("srv", sql.DataSource);
            Assert.Equal("OTHER", sql.InitialCatalog);
            Assert.Equal("sa", sql.UserID);
            Assert.Equal("secret", sql.Password);
            Assert.False(sql.IntegratedSecurity);

            var entity = new EntityConnectionStringBuilder(command.GetEntityModelConnectionString("GarnovoModel"));
            Assert.Equal("System.Data.SqlClient", entity.Provider);
            Assert.Equal("res://*/GarnovoModel.csdl|res://*/GarnovoModel.ssdl|res://*/GarnovoModel.msl", entity.Metadata);
            Assert.Equal(command.SqlConnectionString, entity.ProviderConnectionString);
        }
    }
}
