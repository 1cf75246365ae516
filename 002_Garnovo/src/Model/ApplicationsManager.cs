/*
 * Starts and stops companion executables that sit in the same directory as the running assembly.
 * Starting passes this process's first command-line argument on to the new process. Stopping kills
 * processes by module name. Any failure in either operation is wrapped in
 * ApplicationsManagerException, with the module name in the message.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Garnovo.Model.Exceptions;

namespace Garnovo.Model
{
    internal static class ApplicationsManager
    {
        public static void StartApplication(string fileName)
        {
            try
            {
                var processInfo = new ProcessStartInfo();
                var commandLineArgs = Environment.GetCommandLineArgs();
                // Index 1 is the first real argument, since index 0 is the program path; if there
                // is none, the resulting exception is caught below and rethrown wrapped.
                processInfo.Arguments = commandLineArgs[1];

                var assemblyLocation = Assembly.GetExecutingAssembly().Location;
                var directory = Path.GetDirectoryName(assemblyLocation);
                processInfo.FileName = directory + @"\" + fileName;

                Process.Start(processInfo);
            }
            catch (Exception e)
            {
                throw new ApplicationsManagerException("Nie udało się uruchomić: " + fileName, e);
            }
        }

        public static void ShutdownApplication(string fileName)
        {
            try
            {
                // Kills every running process of this module, named without ".exe"; the first
                // failure ends the loop.
                foreach (var process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(fileName)))
                {
                    process.Kill();
                }
            }
            catch (Exception e)
            {
                throw new ApplicationsManagerException("Nie udało się zamknąć: " + fileName, e);
            }
        }
    }
}
