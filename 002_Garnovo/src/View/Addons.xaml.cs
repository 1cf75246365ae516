using System.Windows.Controls;

namespace Garnovo.View
{
    public partial class Addons : UserControl
    {
        /// <summary>
        /// The constructor only loads the markup; the list binds to the order's addons.
        /// </summary>
        public Addons()
        {
            InitializeComponent();
        }
    }
}
