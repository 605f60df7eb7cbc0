/*
 * Asynchronous dialogs for text input, a yes/no question, a message box, list selection and
 * waiting for one game controller input; cancelled input, selection and controller dialogs give
 * null, and a declined question gives false.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BrickController2.PlatformServices.GameController;

namespace BrickController2.UI.Services.Dialog
{
    public interface IDialogService
    {
        Task<string> ShowInputDialogAsync(string title, string message, string initialValue);
        Task<bool> ShowQuestionDialogAsync(string title, string message);
        Task ShowMessageBoxAsync(string title, string message);
        Task<string> ShowSelectionDialogAsync(IList<string> items, string title);
        Task<GameControllerEventArgs> ShowGameControllerEventDialogAsync(string title, string message);
    }
}
