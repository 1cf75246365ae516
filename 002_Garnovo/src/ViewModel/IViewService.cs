/*
 * Declares window operations for showing, hiding and closing views, on top of the base
 * view-service contract.
 */
namespace Garnovo.ViewModel
{
    using SELBELIO.MVVM;

    public interface IViewService : IBaseViewService
    {
        void ShowOrderView();
        void ShowProductsDropDown();
        void ShowHelpView();
        void Shutdown();
        void ShowMainView();
        void HideMainView();
    }
}
