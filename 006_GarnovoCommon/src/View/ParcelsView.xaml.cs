using System.Windows.Controls;

namespace GarnovoCommon.View
{
    /// <summary>
    /// Interaction logic for ParcelsView.xaml
    /// </summary>
    public partial class ParcelsView : UserControl
    {
        public ParcelsView()
        {
            InitializeComponent();
        }
    }
}
