using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using SELBELIO.MessageDialog;

/// <summary>
/// This namespace implements MVVM pattern, creates interface and classes that connect Model
/// with View.
/// </summary>
namespace SELBELIO.MVVM
{
    /// <summary>
    /// The interface extending IBaseViewService implements methods for showing popup window, getting,
    /// setting cursor and closing window.
    /// </summary>
    public interface IBaseViewService
    {
        bool ShowDialogMessage(DialogType type, string caption, string message);

        void SetCursor(CursorType type);

        void CloseWindow();

    }

    /// <summary>
    /// Arrow and Normal are the names some callers use for the default cursor.
    /// </summary>
    public enum CursorType { Default, Wait, Arrow = Default, Normal = Default }

    /// <summary>
    /// Warning and Ok show as Exclamation and Information; OkCancel and Confirmation are questions,
    /// so they offer Cancel and return the user's answer.
    /// </summary>
    public enum DialogType { Information, Error, Question, Exclamation, Warning = Exclamation, Ok = Information, OkCancel = Question, Confirmation = Question }
    /// <summary>
    /// Implements BaseViewService interface responisble for showing message window,
    /// setting cursor and closing window.
    /// </summary>
    public class BaseViewService : IBaseViewService
    {
        #region methods
        public bool ShowDialogMessage(DialogType type, string caption, string message)
        {
            bool result = false;

            // Clears any wait cursor so the user can work with the dialog. The cursor belongs to
            // the calling thread, so it is cleared here, before the dialog thread starts.
            SetCursor(CursorType.Default);

            // Procedura komenda wywietlenia okna z poziomu watku pobocznego, nie umożliwia  wywołania komendy width
            //MessageViewModel: cannot use an object created in a different thread 
            //(checked in the Validator method -> activeVal.Type.CheckAccess())
            //to uniknięcia problemu tworzymy okno otwarcia nowego wątku
            var dialogThread = new Thread(() => result = ExecuteShowDialog(type, caption, message));
            // WPF windows need an STA thread. Join blocks the caller until the dialog closes, and
            // it makes the result written on the dialog thread visible here.
            dialogThread.SetApartmentState(ApartmentState.STA);
            dialogThread.Start();
            dialogThread.Join();


            return result;
        }

        private bool ExecuteShowDialog(DialogType type, string caption, string message)
        {
            try
            {
                MessageView messageView = new MessageView();
                MessageViewModel messageViewModel = new MessageViewModel(type, caption, message, messageView);
                messageView.DataContext = messageViewModel;

                // since I am opening message dialog in a new thread (to avoid trhead diagnostics errors, see above)
                // message box is opening behind this dialog, here it comes a relief
                messageView.Topmost = true;
                // Topmost brings the dialog in front of the other windows once. Clearing it after
                // load keeps the dialog from staying above other windows.
                messageView.Loaded += (sender, args) => { messageView.Topmost = false; };

                messageView.ShowDialog();

                return messageViewModel.Result;
            }
            catch (Exception ex) { ExceptionMessanger.SaveException(ex); return false; }
        }

        /// <summary>
        /// Set cursor type 
        /// (Default, Wait)
        /// </summary>
        /// <param name="type"></param>
        public void SetCursor(CursorType type)
        {
            switch (type)
            {
                case CursorType.Default:
                    Mouse.OverrideCursor = null;
                    break;
                case CursorType.Wait:
                    Mouse.OverrideCursor = Cursors.Wait;
                    break;
            }
        }

        public void CloseWindow()
        {
            if (ActiveWindow != null) { ActiveWindow.Close(); }
        }

        public Window ActiveWindow
        {
            get
            {
                // SingleOrDefault throws InvalidOperationException if more than one window reports
                // IsActive. When none is active, MainWindow is used.
                Window result = Application.Current.Windows
                                            .OfType<Window>()
                                            .SingleOrDefault(w => w.IsActive);
                return (result == null) ? Application.Current.MainWindow : result;
            }
        }
        #endregion
    }
}
