/*
 * Code-behind for the help window; it only loads its XAML layout.
 */
using System.Windows;

namespace Garnovo.View
{
    public partial class HelpView : Window
    {
        public HelpView()
        {
            InitializeComponent();
        }
    }
}
