using System.Windows;
using System.Windows.Controls;

namespace Garnovo.View
{
    /// <summary>
    /// Interaction logic for SendDate.xaml
    /// </summary>
    public partial class SendDate : UserControl
    {
        /// <summary>
        /// The constructor only loads the XAML markup; this view adds no logic of its own.
        /// </summary>
        public SendDate()
        {
            InitializeComponent();
        }
    }
}
