/*
 * Code-behind for the order window; it only loads its XAML through InitializeComponent.
 */
using System.Windows;

namespace Garnovo.View
{

    public partial class OrderView : Window
    {
        public OrderView()
        {
            InitializeComponent();
        }
    }
}
