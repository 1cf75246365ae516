using System.Windows.Controls;

namespace Garnovo.View
{
    /// <summary>
    /// Interaction logic for PriceSummary.xaml
    /// </summary>
    public partial class PriceSummary : UserControl
    {
        public PriceSummary()
        {
            // Only loads the markup; this control has no code-behind logic.
            InitializeComponent();
        }
    }
}
