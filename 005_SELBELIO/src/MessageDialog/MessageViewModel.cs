/*
 * Backs the message dialog. The constructor stores the view, sets the caption and message, and
 * picks the icon and the Cancel option from the DialogType. The OK and Cancel commands each set
 * Result and then close the view through IMessageView. Code that shows the dialog reads Result
 * after the window closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using SELBELIO.MVVM;

namespace SELBELIO.MessageDialog
{
    public class MessageViewModel : ViewModelBase
    {

        /// <summary>
        /// Set once in the constructor and used only by the commands to close the window.
        /// </summary>
        private IMessageView _messageView;
        /// <summary>
        /// Each constant must match its property's name, since bindings refresh by this string.
        /// </summary>
        public const string MessagePropertyName = "Message";
        public const string CaptionPropertyName = "Caption";
        public const string ImageSourcePropertyName = "ImageSource";
        public const string IsCancelOptionPropertyName = "IsCancelOption";
        public const string ResultPropertyName = "Result";

        private string _message = string.Empty;
        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                RaisePropertyChanged(MessagePropertyName);
            }
        }

        private string _caption = string.Empty;
        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                RaisePropertyChanged(CaptionPropertyName);
            }
        }

        private string _imageSource = string.Empty;
        public string ImageSource
        {
            get { return _imageSource; }
            set
            {
                _imageSource = value;
                RaisePropertyChanged(ImageSourcePropertyName);
            }
        }

        private bool _isCancelOption = false;
        public bool IsCancelOption
        {
            get { return _isCancelOption; }
            set
            {
                _isCancelOption = value;
                RaisePropertyChanged(IsCancelOptionPropertyName);
            }
        }

        private bool _result = false;
        /// <summary>
        /// Result stays false unless OK runs, so closing the window by any other means yields
        /// false.
        /// </summary>
        public bool Result
        {
            get { return _result; }
            set
            {
                _result = value;
                RaisePropertyChanged(ResultPropertyName);
            }
        }

        public MessageViewModel(DialogType type, string caption, string message, IMessageView messageView)
        {
            _messageView = messageView;
            Caption = caption;
            Message = message;
            // Each DialogType alias equals one of the four named cases, so all named values are
            // handled. Any other numeric value leaves ImageSource empty and Cancel hidden.
            SetDialogLayout(type);
        }

        private void SetDialogLayout(DialogType type)
        {
            switch (type)
            {
                case DialogType.Information:
                    ImageSource = @"Images\Information.png";
                    break;
                case DialogType.Error:
                    ImageSource = @"Images\Error.png";
                    break;
                case DialogType.Question:
                    ImageSource = @"Images\Question.png";
                    // Only Question, and its aliases OkCancel and Confirmation, shows Cancel. So
                    // only a question lets the user choose the false answer.
                    IsCancelOption = true;
                    break;
                case DialogType.Exclamation:
                    ImageSource = @"Images\Exclamation.png";
                    break;
            }
        }

        #region commands

        #region OK
        private RelayCommand _ok;
        public RelayCommand OK
        {
            get
            {
                // The command is created on the first read and the same instance is returned
                // afterwards.
                return _ok ?? (_ok = new RelayCommand(
                    ExecuteOK));
            }
        }

        private void ExecuteOK()
        {
            // Result is set before the close, so it is already in place when the window's
            // ShowDialog returns to the caller.
            Result = true;
            _messageView.CloseMessageBox();
        }
        #endregion

        #region Cancel
        private RelayCommand _cancel;
        public RelayCommand Cancel
        {
            get
            {
                return _cancel ?? (_cancel = new RelayCommand(
                    ExecuteCancel));
            }
        }

        private void ExecuteCancel()
        {
            // Same order as OK, with Result false, which lets Cancel override an earlier true.
            Result = false;
            _messageView.CloseMessageBox();
        }
        #endregion

        #endregion
    }
}
