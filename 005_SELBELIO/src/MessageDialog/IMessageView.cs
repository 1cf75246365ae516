namespace SELBELIO.MessageDialog
{
    /// <summary>
    /// The message window as MessageViewModel sees it: it only closes it.
    /// </summary>
    public interface IMessageView
    {
        void CloseMessageBox();
    }
}
