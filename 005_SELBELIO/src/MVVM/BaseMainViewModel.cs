namespace SELBELIO.MVVM
{
    /// <summary>
    /// View model of a program's main window, with its own view service and a shutdown of its own.
    /// </summary>
    public abstract class BaseMainViewModel : BaseViewModel
    {
        protected BaseMainViewModel()
            : base(new BaseViewService())
        {
        }

        public abstract void Shutdown();
    }
}
