/*
 * Fulfils the help request by opening a new, non-modal help window on each call.
 */
using SELBELIO.MVVM;

namespace GarnovoConfiguration.ViewModel
{
  public class ViewService : BaseViewService, IViewService
  {
    public void ShowHelpView()
    {
      var helpView = new HelpView();
      helpView.Show();
    }
  }
}
