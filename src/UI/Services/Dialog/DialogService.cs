/*
 * Turns each kind of dialog into one call on the dialog server that is currently registered. It
 * translates the button keys and reads back the pressed button index, the picked choice and the
 * entered text. Index 0 is the first key in each array, so "Ok" or "Yes" counts as acceptance. The
 * game controller dialog also listens for controller events and closes the dialog itself through a
 * cancellation token when input arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrickController2.PlatformServices.GameController;
using BrickController2.UI.Services.Translation;

namespace BrickController2.UI.Services.Dialog
{
    public class DialogService : IDialogService, IDialogServerHost
    {
        private readonly ITranslationService _translationService;
        private readonly IGameControllerService _gameControllerService;
        private IDialogServer _dialogServer;

        public DialogService(ITranslationService translationService, IGameControllerService gameControllerService)
        {
            _translationService = translationService;
            _gameControllerService = gameControllerService;
        }

        public void RegisterDialogServer(IDialogServer dialogServer)
        {
            _dialogServer = dialogServer;
        }

        /// <summary>
        /// Clears the server only when the caller is the one registered, so a late unregister from
        /// an older server leaves a newer one in place.
        /// </summary>
        public void UnregisterDialogServer(IDialogServer dialogServer)
        {
            if (_dialogServer == dialogServer)
            {
                _dialogServer = null;
            }
        }

        public async Task<string> ShowInputDialogAsync(string title, string message, string initialValue)
        {
            // A null initial value is sent as empty text; the text comes back only for the first
            // button, and Cancel gives null.
            var result = await ShowAsync(title, message, initialValue ?? string.Empty, null, new[] { "Ok", "Cancel" });
            return result.Button == 0 ? result.Text : null;
        }

        public async Task<bool> ShowQuestionDialogAsync(string title, string message)
        {
            return (await ShowAsync(title, message, null, null, new[] { "Yes", "No" })).Button == 0;
        }

        public Task ShowMessageBoxAsync(string title, string message)
        {
            return ShowAsync(title, message, null, null, new[] { "Ok" });
        }

        public async Task<string> ShowSelectionDialogAsync(IList<string> items, string title)
        {
            var result = await ShowAsync(title, null, null, items, new[] { "Cancel" });
            // A negative choice, as when Cancel closes the list, gives null; otherwise the choice
            // indexes back into items.
            return result.Choice < 0 ? null : items[result.Choice];
        }

        public async Task<GameControllerEventArgs> ShowGameControllerEventDialogAsync(string title, string message)
        {
            GameControllerEventArgs received = null;
            using (var tokenSource = new CancellationTokenSource())
            {
                // Records the controller input and cancels the token, which asks the dialog server
                // to close the open dialog.
                EventHandler<GameControllerEventArgs> handler = (sender, e) =>
                {
                    received = e;
                    tokenSource.Cancel();
                };
                _gameControllerService.GameControllerEvent += handler;
                await ShowAsync(title, message, null, null, new[] { "Cancel" }, tokenSource.Token);
                // Unsubscribes once the dialog ends, by input or by Cancel; received stays null
                // when Cancel was pressed.
                _gameControllerService.GameControllerEvent -= handler;
            }

            return received;
        }

        private Task<(int Button, int Choice, string Text)> ShowAsync(string title, string message, string inputText, IEnumerable<string> choices, string[] buttonKeys, CancellationToken token = default)
        {
            return _dialogServer.ShowAsync(title, message, inputText, choices ?? Enumerable.Empty<string>(), buttonKeys.Select(_translationService.Translate), token);
        }
    }
}
