/*
 * Implements the view operations with WPF windows. ShowOrderView creates an order window, keeps it
 * in a field and shows it modally. ShowProductsDropDown later reaches through that field to open
 * the products combo box, and does nothing if no order window has been shown yet. The help window
 * is non-modal, and the main-window methods and Shutdown act on the current Application.
 */
namespace Garnovo.ViewModel
{
    using System.Windows;

    using Garnovo.View;

    using SELBELIO.MVVM;

    public class ViewService : BaseViewService, IViewService
    {
        private OrderView _orderView;

        /// <summary>
        /// Shows the OrderView as a dialog
        /// </summary>
        public void ShowOrderView()
        {
            _orderView = new Garnovo.View.OrderView();
            _orderView.Loaded += OrderViewLoaded;
            // The window opens on top so it appears in front; OrderViewLoaded clears the flag so
            // it doesn't stay above other windows.
            _orderView.Topmost = true;
            // This call blocks until the dialog closes, and the field still refers to the closed
            // window afterwards.
            _orderView.ShowDialog();
        }

        /// <summary>
        /// Clears the topmost flag once the OrderView is loaded
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void OrderViewLoaded(object sender, RoutedEventArgs e)
        {
            _orderView.Topmost = false;
        }

        public void ShowProductsDropDown()
        {
            if (_orderView != null)
            {
                _orderView.CarrierControl.ProductsComboBox.IsDropDownOpen = true;
            }
        }

        public void ShowHelpView()
        {
            var helpView = new Garnovo.View.HelpView();
            helpView.Show();
        }

        public void Shutdown()
        {
            System.Windows.Application.Current.Shutdown();
        }

        public void ShowMainView()
        {
            Application.Current.MainWindow.Show();
        }

        public void HideMainView()
        {
            Application.Current.MainWindow.Hide();
        }
    }
}
