using SELBELIO.MVVM;

namespace Installer.ViewModel
{
    /// <summary>
    /// Okna, które model widoku instalatora otwiera: wybór folderu i pomoc
    /// </summary>
    public interface IViewService : IBaseViewService
    {
        string ShowFolderDialog();

        void ShowHelpView();
    }
}
