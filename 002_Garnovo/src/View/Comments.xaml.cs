/*
 * Code-behind for the Comments control; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Garnovo.View
{
    public partial class Comments : UserControl
    {
        public Comments()
        {
            InitializeComponent();
        }
    }
}
