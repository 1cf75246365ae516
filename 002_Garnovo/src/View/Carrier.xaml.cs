/*
 * Code-behind for the Carrier control; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Garnovo.View
{
    public partial class Carrier : UserControl
    {
        public Carrier()
        {
            InitializeComponent();
        }
    }
}
