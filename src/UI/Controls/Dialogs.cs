/*
 * Overlay that shows one dialog at a time over a half-transparent backdrop and returns the user's
 * answer as a tuple. ShowAsync fills the labels and entry, then rebuilds the choice and button
 * rows. It then waits on a completion source that the first click or the token's cancellation
 * completes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrickController2.UI.Services.Dialog;
using Xamarin.Forms;

namespace BrickController2.UI.Controls
{
    public class Dialogs : ContentView, IDialogServer
    {
        private readonly Label _title = new Label { FontAttributes = FontAttributes.Bold };
        private readonly Label _message = new Label();
        private readonly Entry _entry = new Entry();
        private readonly StackLayout _choices = new StackLayout();
        private readonly StackLayout _buttons = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.End };
        /// <summary>
        /// Replaced on every ShowAsync; buttons read this field when clicked, so they complete the
        /// current dialog.
        /// </summary>
        private TaskCompletionSource<(int Button, int Choice, string Text)> _result;

        public Dialogs()
        {
            IsVisible = false;
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.5);
            Content = new Frame
            {
                VerticalOptions = LayoutOptions.Center,
                Content = new StackLayout { Children = { _title, _message, _entry, new ScrollView { Content = _choices }, _buttons } }
            };
            // The frame follows the theme's page background, while the overlay behind it keeps the
            // fixed dim color.
            Content.SetDynamicResource(BackgroundColorProperty, "PageBackgroundColor");
        }

        public async Task<(int Button, int Choice, string Text)> ShowAsync(string title, string message, string inputText, IEnumerable<string> choices, IEnumerable<string> buttons, CancellationToken token)
        {
            _title.Text = title;
            _message.Text = message;
            _entry.Text = inputText;
            // Passing null hides the entry; any other string, even an empty one, shows it.
            _entry.IsVisible = inputText != null;
            _result = new TaskCompletionSource<(int, int, string)>();
            // Choice buttons return (-1, index, null) and action buttons return (index, -1,
            // current entry text); cancellation gives (-1, -1, null).
            AddButtons(_choices, choices, index => (-1, index, null));
            AddButtons(_buttons, buttons, index => (index, -1, _entry.Text));
            IsVisible = true;
            // Disposing the registration after the wait stops a later cancellation from completing
            // the next dialog's source.
            using (token.Register(() => _result.TrySetResult((-1, -1, null))))
            {
                var result = await _result.Task;
                IsVisible = false;
                return result;
            }
        }

        private void AddButtons(StackLayout layout, IEnumerable<string> texts, Func<int, (int, int, string)> result)
        {
            layout.Children.Clear();
            foreach (var text in texts)
            {
                // The count before adding is the button's index, captured per button, e.g. the
                // third text gets 2.
                var index = layout.Children.Count;
                var button = new Button { Text = text };
                // TrySetResult lets only the first click or cancellation count, and later ones are
                // ignored.
                button.Clicked += (sender, e) => _result.TrySetResult(result(index));
                layout.Children.Add(button);
            }
        }
    }
}
