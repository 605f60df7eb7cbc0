/*
 * Lets a dialog server attach itself to the dialog service and detach from it.
 */
namespace BrickController2.UI.Services.Dialog
{
    public interface IDialogServerHost
    {
        void RegisterDialogServer(IDialogServer dialogServer);
        void UnregisterDialogServer(IDialogServer dialogServer);
    }
}
