using System.Windows;

namespace Installer.View
{
    /// <summary>
    /// Interakcja z klasą MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Inicjalizuje nową instancję <see cref="MainWindow"/> klasy.
        /// </summary>
        public MainWindow()
        {
            // The view model is read once in the markup; each read of the factory builds a new one.
            InitializeComponent();
        }
    }
}
