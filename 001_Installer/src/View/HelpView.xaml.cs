using System.Windows;

namespace Installer.View
{
    /// <summary>
    /// Interakcja z klasą HelpView.xaml
    /// </summary>
    public partial class HelpView : Window
    {
        /// <summary>
        /// Inicjalizuje nową instancję <see cref="HelpView"/> klasy.
        /// </summary>
        public HelpView()
        {
            // The window content comes from HelpView.xaml. ViewService shows it modeless.
            InitializeComponent();
        }
    }
}
