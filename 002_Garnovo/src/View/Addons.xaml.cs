using System.Windows.Controls;

namespace Garnovo.View
{
    public partial class Addons : UserControl
    {
        /// <summary>
        /// The markup declares no content; the constructor only loads it.
        /// </summary>
        public Addons()
        {
            InitializeComponent();
        }
    }
}
