using System.Windows.Controls;

namespace Garnovo.View
{
    /// <summary>
    /// Interaction logic for ParcelsNumber.xaml
    /// </summary>
    public partial class ParcelsNumber : UserControl
    {
        public ParcelsNumber()
        {
            // Only loads the markup; this control has no code-behind logic.
            InitializeComponent();
        }
    }
}
