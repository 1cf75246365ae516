using System.Windows.Controls;

namespace GarnovoCommon.View
{
    /// <summary>
    /// Interaction logic for DeliveryOptionsView.xaml
    /// </summary>
    public partial class DeliveryOptionsView : UserControl
    {
        public DeliveryOptionsView()
        {
            InitializeComponent();
        }
    }
}
