/*
 * Starts a copied sleep process under a module name and checks that
 * ApplicationsManager.ShutdownApplication, given that name, ends it within five seconds; the
 * finally block kills and deletes it either way.
 */
using System.Diagnostics;
using System.IO;
using Garnovo.Model;
using Xunit;

namespace Tests.Garnovo
{
    public class ApplicationsManagerTests
    {
        [Fact]
        public void ShutdownApplicationStopsTheNamedModule()
        {
            // A program of its own name stands for the module here: a copy of sleep.
            string module = Path.Combine(Path.GetTempPath(), "GarnovoModulTestowy");
            File.Copy("/bin/sleep", module, true);
            using (var process = Process.Start(module, "30"))
            {
                try
                {
                    // The name carries ".exe" though the copied file has none, so the test holds
                    // only if the match ignores that suffix.
                    ApplicationsManager.ShutdownApplication("GarnovoModulTestowy.exe");

                    Assert.True(process.WaitForExit(5000));
                }
                finally
                {
                    if (!process.HasExited) process.Kill();
                    File.Delete(module);
                }
            }
        }
    }
}
