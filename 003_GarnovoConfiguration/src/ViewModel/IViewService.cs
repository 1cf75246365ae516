/*
 * Adds a help-view request to the base view service contract the main view model uses.
 */
using SELBELIO.MVVM;

namespace GarnovoConfiguration.ViewModel
{
  public interface IViewService : IBaseViewService
  {
    void ShowHelpView();
  }
}
