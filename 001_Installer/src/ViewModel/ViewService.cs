/*
 * Window-level services for the view-model, a folder picker and the help window, built on the
 * shared base view service.
 */
using System.Windows.Forms;
using Installer.View;
using SELBELIO.MVVM;

namespace Installer.ViewModel
{
    public class ViewService : BaseViewService,IViewService
    {

        /// <summary>
        /// Metoda pokazuje Folder Dialog
        /// </summary>
        /// <returns>Ścierzka wybranego folderu</returns>
        public string ShowFolderDialog()
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            DialogResult result = fbd.ShowDialog();

            if (result == DialogResult.OK)
            {
                return fbd.SelectedPath;
            }
            else
            {
                // Cancelling yields an empty string rather than null.
                return "";
            }
        }
        /// <summary>
        /// Metoda pokazuje dokument helpera
        /// </summary>
        public void ShowHelpView()
        {
            HelpView helpView = new HelpView();
            // Show returns at once, so the installer window stays usable while help is open.
            helpView.Show();
        }
    }
}
