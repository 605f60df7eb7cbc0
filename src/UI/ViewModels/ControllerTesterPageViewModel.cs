/*
 * Shows the latest game controller event for each input while the page is visible, keeping one row
 * per event type and code. It subscribes on appearing and unsubscribes on disappearing, so events
 * arrive only between those two calls.
 */
using System.Collections.ObjectModel;
using System.Linq;
using BrickController2.PlatformServices.GameController;

namespace BrickController2.UI.ViewModels
{
    public class ControllerTesterPageViewModel : PageViewModelBase
    {
        private readonly IGameControllerService _gameControllerService;

        public ControllerTesterPageViewModel(IGameControllerService gameControllerService)
        {
            _gameControllerService = gameControllerService;
        }

        public ObservableCollection<GameControllerEventArgs> ControllerEvents { get; } = new ObservableCollection<GameControllerEventArgs>();

        public override void OnAppearing()
        {
            _gameControllerService.GameControllerEvent += OnGameControllerEvent;
        }

        public override void OnDisappearing()
        {
            _gameControllerService.GameControllerEvent -= OnGameControllerEvent;
        }

        private void OnGameControllerEvent(object sender, GameControllerEventArgs e)
        {
            var previous = ControllerEvents.FirstOrDefault(ce => ce.EventType == e.EventType && ce.EventCode == e.EventCode);
            if (previous == null)
            {
                ControllerEvents.Add(e);
            }
            else
            {
                // Replacing by index updates the existing row in place; moving the same axis twice
                // leaves one row that holds the second value.
                ControllerEvents[ControllerEvents.IndexOf(previous)] = e;
            }
        }
    }
}
