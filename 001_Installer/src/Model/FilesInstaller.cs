using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Installer.Model
{
    /// <summary>
    /// Klasa instalujaca pliki
    /// </summary>
    static class FilesInstaller
    {
        /// <summary>
        /// Metoda instalująca pliki
        /// </summary>
        /// <param name="installPath">Ścierzka instalacji</param>
        public static void InstallFiles(string installPath)
        {
            // CreateDirectory does nothing if the folder exists and creates any missing parent
            // folders.
            Directory.CreateDirectory(installPath); 
            // Only files directly in the bin folder under the current directory are copied, not
            // subfolders, and existing target files are overwritten.
            IEnumerable<string> files = Directory.EnumerateFiles(Environment.CurrentDirectory + "\\bin");

            foreach (var file in files)
            {
                // Mono joins the enumerated names with '/', even under a backslash folder path.
                string[] filenameTable = file.Split(new char[] {'\\', '/'});
                string filename = filenameTable.Last();

                File.Copy(file, installPath + "\\" + filename,true);
            }
        }
    }
}
