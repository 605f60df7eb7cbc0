/*
 * Drives a creation's devices from game controller input while the player page is shown. On
 * appearing it connects each device named by the profile's actions and only then subscribes to the
 * controller event. Each event is matched to the first profile event with the same type and code,
 * and every action of that event sets one channel of its device. On disappearing it unsubscribes
 * first, sets every action's output to 0, and then disconnects the devices.
 */
using System.Collections.Generic;
using System.Linq;
using BrickController2.CreationManagement;
using BrickController2.DeviceManagement;
using BrickController2.PlatformServices.GameController;

namespace BrickController2.UI.ViewModels
{
    public class PlayerPageViewModel : PageViewModelBase
    {
        private readonly DeviceManager _deviceManager;
        private readonly IGameControllerService _gameControllerService;

        public PlayerPageViewModel(DeviceManager deviceManager, IGameControllerService gameControllerService, Creation creation, ControllerProfile controllerProfile)
        {
            _deviceManager = deviceManager;
            _gameControllerService = gameControllerService;
            Creation = creation;
            ControllerProfile = controllerProfile;
        }

        public Creation Creation { get; }
        public ControllerProfile ControllerProfile { get; }

        private IEnumerable<ControllerAction> Actions => ControllerProfile.ControllerEvents.SelectMany(e => e.ControllerActions);
        /// <summary>
        /// Actions whose device id the device manager does not know are dropped, and a device used
        /// by several actions appears once, so it is connected and disconnected once.
        /// </summary>
        private IEnumerable<Device> Devices => Actions.Select(action => _deviceManager.FindDevice(action.DeviceId)).Where(device => device != null).Distinct();

        public override async void OnAppearing()
        {
            foreach (var device in Devices)
            {
                await device.ConnectAsync();
            }

            _gameControllerService.GameControllerEvent += OnGameControllerEvent;
        }

        public override async void OnDisappearing()
        {
            _gameControllerService.GameControllerEvent -= OnGameControllerEvent;
            foreach (var action in Actions)
            {
                SetOutput(action, 0);
            }

            foreach (var device in Devices)
            {
                await device.DisconnectAsync();
            }
        }

        private void OnGameControllerEvent(object sender, GameControllerEventArgs e)
        {
            var controllerEvent = ControllerProfile.ControllerEvents.FirstOrDefault(ce => ce.EventType == e.EventType && ce.EventCode == e.EventCode);
            foreach (var action in controllerEvent?.ControllerActions ?? Enumerable.Empty<ControllerAction>())
            {
                // An inverted action negates the input: an axis value of 0.4 is sent as -0.4.
                SetOutput(action, action.IsInvert ? -e.Value : e.Value);
            }
        }

        private void SetOutput(ControllerAction action, float value)
        {
            var device = _deviceManager.FindDevice(action.DeviceId);
            // A channel index at or past the device's channel count is skipped; on a device with 4
            // channels (0 to 3), channel 4 sets nothing.
            if (device != null && action.Channel < device.NumberOfChannels)
            {
                device.SetOutput(action.Channel, value);
            }
        }
    }
}
