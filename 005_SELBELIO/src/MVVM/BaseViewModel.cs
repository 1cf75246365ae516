using System;
using System.Windows;
using GalaSoft.MvvmLight.Command;

namespace SELBELIO.MVVM
{
    /// <summary>
    /// Base of the windows' view models: shows errors through the view service, closes the window
    /// and keeps its position, which the window binds through WindowLeft and WindowTop.
    /// </summary>
    public abstract class BaseViewModel : BaseValidatableViewModel
    {
        #region Fields

        private const string _windowLeftPropertyName = "WindowLeft";
        private const string _windowTopPropertyName = "WindowTop";

        private double _windowLeft;
        private double _windowTop;

        #endregion

        #region Properties

        public IBaseViewService BaseViewService { get; private set; }

        /// <summary>
        /// Lewa krawędź okna
        /// </summary>
        public double WindowLeft
        {
            get { return _windowLeft; }
            set
            {
                _windowLeft = value;
                RaisePropertyChanged(_windowLeftPropertyName);
            }
        }

        /// <summary>
        /// Górna krawędź okna
        /// </summary>
        public double WindowTop
        {
            get { return _windowTop; }
            set
            {
                _windowTop = value;
                RaisePropertyChanged(_windowTopPropertyName);
            }
        }

        #endregion

        #region Constructors

        protected BaseViewModel(IBaseViewService baseViewService)
        {
            BaseViewService = baseViewService;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Zapisuje wyjątek do pliku i pokazuje jego komunikat, poprzedzony tekstem gdy go podano.
        /// </summary>
        public void HandleExceptionMessage(Exception exception, string text = null)
        {
            ExceptionMessanger.SaveException(exception);
            string message = ExceptionMessanger.GetExceptionMessage(exception);
            if (!string.IsNullOrEmpty(text))
            {
                message = text + Environment.NewLine + message;
            }
            BaseViewService.ShowDialogMessage(DialogType.Error, "Wystąpił błąd", message);
        }

        /// <summary>
        /// Ustawia pozycję okna zapisaną w ustawieniach
        /// </summary>
        public void LoadWindowPosition(Point position)
        {
            WindowLeft = position.X;
            WindowTop = position.Y;
        }

        /// <summary>
        /// Zwraca pozycję okna do zapisu w ustawieniach
        /// </summary>
        public Point GetWindowPosition()
        {
            return new Point(WindowLeft, WindowTop);
        }

        /// <summary>
        /// Runs before the window closes through the Close command.
        /// </summary>
        public virtual void OnClose()
        {
        }

        #endregion

        #region Commands

        private RelayCommand _close;

        /// <summary>
        /// Komenda zamykająca okno
        /// </summary>
        public RelayCommand Close
        {
            get { return _close ?? (_close = new RelayCommand(ExecuteClose)); }
        }

        private void ExecuteClose()
        {
            OnClose();
            BaseViewService.CloseWindow();
        }

        #endregion
    }
}
