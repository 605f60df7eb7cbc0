/*
 * Shows a dialog and returns the pressed button index, the chosen item index and the entered text;
 * the token can close it early.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BrickController2.UI.Services.Dialog
{
    public interface IDialogServer
    {
        Task<(int Button, int Choice, string Text)> ShowAsync(string title, string message, string inputText, IEnumerable<string> choices, IEnumerable<string> buttons, CancellationToken token);
    }
}
