using System.Windows.Controls;

namespace Garnovo.View
{
    /// <summary>
    /// Interaction logic for ParcelContent.xaml
    /// </summary>
    public partial class ParcelContent : UserControl
    {
        public ParcelContent()
        {
            // Only loads the markup; this control has no code-behind logic.
            InitializeComponent();
        }
    }
}
