/*
 * Checks the installer's configuration reader, the database manager that finds and removes this
 * module's rows in MAG_OPERACJE_DODATKOWE, the copy of bin files into an install folder, and the
 * SQL connection string that MagParameters builds. The constructor makes a new temporary folder
 * the current directory, so files named relatively land there. Dispose restores the previous
 * directory, clears the InstallerFactory properties the tests set, and deletes the folder.
 * UseDatabase puts an in-memory context and two configured operations into InstallerFactory, where
 * the DatabaseManager instances in the tests pick them up.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Installer;
using Installer.Model;
using Installer.Model.Entities;
using Tests.Helpers;
using Xunit;

namespace Tests.Installer
{
    /// <summary>
    /// The installer reads its package from the current folder and keeps its parts in static
    /// factory properties, so these tests run one at a time, each in a folder of its own.
    /// </summary>
    [Collection("Installer")]
    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// Replaces the installer's one table with an in-memory set and counts SaveChanges calls.
        /// The connection string goes to the base constructor, while table reads go to the list.
        /// </summary>
        private class InMemoryInstallerContext : InstallerContext
        {
            public int SaveCount;

            public InMemoryInstallerContext() : base("Data Source=srv;Initial Catalog=MAGDB;User ID=sa;Password=secret")
            {
                MAG_OPERACJE_DODATKOWE = new InMemoryDbSet<MAG_OPERACJE_DODATKOWE>();
            }

            public override int SaveChanges()
            {
                SaveCount++;
                return 0;
            }
        }

        private readonly string _previousDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// A GUID name gives each test instance a folder of its own.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public InstallerTests()
        {
            Directory.CreateDirectory(_folder);
            Environment.CurrentDirectory = _folder;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _previousDirectory;
            // The factory properties are static, so clearing them keeps this test's context and
            // operations from reaching the next test.
            InstallerFactory.InstallerContext = null;
            InstallerFactory.ConfigurationParameters = null;
            // The delete is recursive, so it also removes the bin and install folders that some
            // tests create.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ConfigurationReaderReadsTheTitleTheMessageAndCompleteOperationsInOrder()
        {
            File.WriteAllText("config.xml",
                "<Configuration><Parameters><Title>Instalator</Title><WelcomeMessage>Witaj</WelcomeMessage></Parameters>" +
                "<SqlOperations>" +
                "<SqlOperation><SqlCommandFilename>a.sql</SqlCommandFilename><OperationFilename>A.exe</OperationFilename></SqlOperation>" +
                "<SqlOperation><SqlCommandFilename>bez-pliku.sql</SqlCommandFilename></SqlOperation>" +
                "<SqlOperation><SqlCommandFilename>b.sql</SqlCommandFilename><OperationFilename>B.exe</OperationFilename></SqlOperation>" +
                "</SqlOperations></Configuration>");

            // The reader takes config.xml from the current folder. The operation without
            // OperationFilename is left out, and the other two keep their order.
            var parameters = new ConfigurationReader().ConfigurationParameters;

            Assert.Equal("Instalator", parameters.Title);
            Assert.Equal("Witaj", parameters.WelcomeMessage);
            Assert.Equal(new[] { "a.sql", "b.sql" }, parameters.SqlOperations.Select(o => o.SqlCommandFileName));
            Assert.Equal(new[] { "A.exe", "B.exe" }, parameters.SqlOperations.Select(o => o.OperationFileName));
        }

        private static InMemoryInstallerContext UseDatabase(params string[] paths)
        {
            var context = new InMemoryInstallerContext();
            foreach (var path in paths)
            {
                // The path also serves as the row's name, and the group and operation codes are
                // fixed.
                context.MAG_OPERACJE_DODATKOWE.Add(new MAG_OPERACJE_DODATKOWE { KOD_GRUPY = "G", NAZWA = path, KOD_OPERACJI = "K", SCIEZKA = path });
            }
            InstallerFactory.InstallerContext = context;
            InstallerFactory.ConfigurationParameters = new ConfigurationParameters
            {
                SqlOperations = new List<SqlOperationParameter>
                {
                    new SqlOperationParameter { SqlCommandFileName = "Garnovo.sql", OperationFileName = "Garnovo.exe" },
                    new SqlOperationParameter { SqlCommandFileName = "GarnovoConfiguration.sql", OperationFileName = "GarnovoConfiguration.exe" }
                }
            };
            return context;
        }

        [Fact]
        public void DatabaseManagerFindsTheStoredFolderOfTheFirstOperation()
        {
            UseDatabase(@"C:\Inne\MojeGarnovo.exe", @"C:\Programy\Garnovo\Garnovo.exe");
            // The first configured operation is Garnovo.exe, and only a stored path whose file
            // name equals it exactly counts. MojeGarnovo.exe is therefore passed over, and the
            // folder of the second row is returned.
            Assert.Equal(@"C:\Programy\Garnovo", new DatabaseManager().ReturnPathIfExist());

            UseDatabase(@"C:\Inne\Inny.exe");
            // With no matching row the result is null.
            Assert.Null(new DatabaseManager().ReturnPathIfExist());
        }

        [Fact]
        public void DatabaseManagerRemovesThisModulesOperationsOnly()
        {
            var context = UseDatabase(@"C:\G\Garnovo.exe", @"D:\G\Garnovo.exe", @"C:\G\GarnovoConfiguration.exe", @"C:\Inne\MojeGarnovo.exe");

            // Rows whose file name equals either configured operation are removed, whatever their
            // folder, and the other row stays. Two SaveChanges calls are expected.
            new DatabaseManager().RemoveExistingOperations();

            Assert.Equal(new[] { @"C:\Inne\MojeGarnovo.exe" }, context.MAG_OPERACJE_DODATKOWE.Select(o => o.SCIEZKA));
            Assert.Equal(2, context.SaveCount);
        }

        [Fact]
        public void FilesInstallerCopiesTheBinFilesIntoANewFolder()
        {
            Directory.CreateDirectory("bin");
            File.WriteAllText(Path.Combine("bin", "Garnovo.exe"), "exe");
            File.WriteAllText(Path.Combine("bin", "Garnovo.exe.config"), "config");
            string installPath = Path.Combine(_folder, "instalacja", "Garnovo");

            // Both files in bin under the current folder are copied with their contents, and the
            // nested target folder does not exist beforehand.
            FilesInstaller.InstallFiles(installPath);

            Assert.Equal(new[] { "Garnovo.exe", "Garnovo.exe.config" }, Directory.GetFiles(installPath).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Equal("config", File.ReadAllText(Path.Combine(installPath, "Garnovo.exe.config")));
        }

        [Fact]
        public void MagParametersConnectWithTheFieldsTheViewModelSets()
        {
            MagParameters.Instance.Server = @"KOMPUTER\SQLEXPRESS";
            MagParameters.Instance.Database = "FIRMA";
            MagParameters.Instance.DatabaseUsername = "sa";
            MagParameters.Instance.DatabasePassword = "haslo";

            // The four fields set above must come back out of the parsed string, with a SQL login
            // rather than integrated security.
            var connection = new SqlConnectionStringBuilder(MagParameters.Instance.SqlConnectionString);

            Assert.Equal(@"KOMPUTER\SQLEXPRESS", connection.DataSource);
            Assert.Equal("FIRMA", connection.InitialCatalog);
            Assert.Equal("sa", connection.UserID);
            Assert.False(connection.IntegratedSecurity);
        }
    }
}
