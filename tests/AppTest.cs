using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using BrickController2.UI.Controls;
using StandInHost;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public abstract class AppTest : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected AppTest()
        {
            Restart();
        }

        protected Host Host { get; private set; }
        protected Page Page => Host.CurrentPage;
        protected string SharedFile(string name) => Path.Combine(_folder, "shared", name);
        /// <summary>
        /// Hex of the most recent BLE write; Last throws if nothing has been written yet.
        /// </summary>
        protected string LastWrite => Convert.ToHexString(Host.BluetoothLE.Writes.Last().Data);
        protected string DialogText => string.Join(" ", Elements(Page.FindByName<Dialogs>("Dialogs")).OfType<Label>().Select(label => label.Text));

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        protected void Restart()
        {
            Host = new Host(Path.Combine(_folder, "data"), Path.Combine(_folder, "shared"));
        }

        protected T ViewModel<T>()
        {
            return (T)Page.BindingContext;
        }

        // Taps the control bound to the view model's command; a list item's command takes the item.
        protected void Tap(string command, object item = null)
        {
            SynchronizationContext.SetSynchronizationContext(null);
            var bound = (ICommand)Page.BindingContext.GetType().GetProperty(command + "Command").GetValue(Page.BindingContext);
            // When an item is given, the item itself stands as the control and the command runs
            // with it. Otherwise the first Button, ImageButton or tap-gesture view bound to the
            // command, in the page or its title view, is clicked, and First throws if there is
            // none.
            var control = item ?? Elements(Page).Concat(Elements(NavigationPage.GetTitleView(Page))).First(e => (e as Button)?.Command == bound || (e as Xamarin.Forms.ImageButton)?.Command == bound || (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().Any(t => t.Command == bound) == true);
            if (control is IButtonController button)
            {
                button.SendClicked();
            }
            else
            {
                bound.Execute(item);
            }
        }

        protected void Answer(string text, string input = null)
        {
            SynchronizationContext.SetSynchronizationContext(null);
            var dialog = Page.FindByName<Dialogs>("Dialogs");
            Assert.True(dialog.IsVisible);
            if (input != null)
            {
                Elements(dialog).OfType<Entry>().Single().Text = input;
            }

            Elements(dialog).OfType<Button>().First(button => button.Text == text).SendClicked();
        }

        protected void Enter(string command, string input)
        {
            Tap(command);
            Answer("Ok", input);
        }

        protected void Confirm(string command, object item, string answer = "Yes")
        {
            Tap(command, item);
            Answer(answer);
        }

        protected void Back()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            Page.Navigation.PopAsync();
        }

        protected static IEnumerable<Element> Elements(Element element)
        {
            return element == null ? Enumerable.Empty<Element>() : new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Elements));
        }
    }
}
