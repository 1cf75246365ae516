/*
 * Dialog window whose CloseMessageBox lets the view model close it through IMessageView alone.
 */
using System.Windows;

namespace SELBELIO.MessageDialog
{
    /// <summary>
    /// Interaction logic for MessageView.xaml
    /// </summary>
    public partial class MessageView : Window, IMessageView
    {
        public MessageView()
        {
            InitializeComponent();
        }
        public void CloseMessageBox() { this.Close(); }
    }
}
