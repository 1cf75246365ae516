/*
 * Keeps the application to one running process through the Visual Basic application model. The
 * first launch shows a splash screen and runs the WPF App. Later launches are routed to the
 * running instance: one with two or more arguments passes its first two on as a new command line
 * and raises StartupNextWfMagInstance, and any other launch only shows the main view.
 */
using Microsoft.VisualBasic.ApplicationServices;
using System;
using System.Windows;

namespace Garnovo
{
    public class SingleInstanceManager: WindowsFormsApplicationBase
    {
        public event EventHandler StartupNextWfMagInstance;

        public SingleInstanceManager()
        {
            IsSingleInstance = true;
        }

        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs eventArgs)
        {
            StartupWPFApplication();

            // App.Run blocks until the WPF application exits, and returning false then ends the
            // base startup without a Windows Forms loop.
            return false;
        }

        private void StartupWPFApplication()
        {
            var splashScreen = new SplashScreen("SplashScreenGarnovo.png");
            splashScreen.Show(true);

            var application = new App();
            application.Run();
        }


        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs eventArgs)
        {
            base.OnStartupNextInstance(eventArgs);

            // A launch without the host's two arguments only brings the running window forward.
            if (eventArgs.CommandLine.Count < 2)
            {
                Factory.ViewService.ShowMainView();
                return;
            }

            // Slot 0 stays empty and the two arguments fill slots 1 and 2.
            string[] args = new string[3];
            args[0] = "";
            args[1] = eventArgs.CommandLine[0];
            args[2] = eventArgs.CommandLine[1];
            MagParameters.SetNewCommandLine(args);
            RaiseStartupNextWfMagInstance();
        }

        void RaiseStartupNextWfMagInstance()
        {
            EventHandler handler = StartupNextWfMagInstance;
            if (handler != null) handler(this, null);
        }
    }
}
