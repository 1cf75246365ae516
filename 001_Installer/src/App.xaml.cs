using GalaSoft.MvvmLight.Threading;
using System.Security.Principal;
using System.Windows;

namespace Installer
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        static App()
        {
            // Captures the UI dispatcher before any window exists, so MVVM Light can send calls to
            // the UI thread.
            DispatcherHelper.Initialize();
        }
    }
}
