/*
 * Code-behind for the Arrows control; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Garnovo.View
{
    public partial class Arrows : UserControl
    {
        public Arrows()
        {
            InitializeComponent();
        }
    }
}
