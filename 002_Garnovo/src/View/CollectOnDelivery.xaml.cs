/*
 * Code-behind for the CollectOnDelivery control; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Garnovo.View
{
    public partial class CollectOnDelivery : UserControl
    {
        public CollectOnDelivery()
        {
            InitializeComponent();
        }
    }
}
