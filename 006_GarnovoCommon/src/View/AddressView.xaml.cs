using System.Windows.Controls;

namespace GarnovoCommon.View
{
    /// <summary>
    /// Interaction logic for AddressView.xaml
    /// </summary>
    public partial class AddressView : UserControl
    {
        public AddressView()
        {
            InitializeComponent();
        }
    }
}
