/*
 * Edits one controller action of a controller event: which device it uses, which channel and
 * whether it is inverted. Edits stay in the view model until save. Save copies them into the
 * action, adds the action to the event if it is not there yet, persists the whole creation and
 * goes back.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BrickController2.CreationManagement;
using BrickController2.DeviceManagement;
using Xamarin.Forms;
using Device = BrickController2.DeviceManagement.Device;

namespace BrickController2.UI.ViewModels
{
    public class ControllerActionPageViewModel : PageViewModelBase
    {
        private readonly CreationManager _creationManager;
        private readonly Creation _creation;
        private readonly ControllerEvent _controllerEvent;
        private readonly ControllerAction _controllerAction;
        private Device _selectedDevice;
        private int _channel;

        public ControllerActionPageViewModel(CreationManager creationManager, DeviceManager deviceManager, Creation creation, ControllerEvent controllerEvent, ControllerAction controllerAction)
        {
            _creationManager = creationManager;
            _creation = creation;
            _controllerEvent = controllerEvent;
            _controllerAction = controllerAction;
            Devices = deviceManager.Devices;
            // SelectedDevice is set before Channel, so the channel its setter keeps is still 0
            // here; the action's channel is applied on the next line.
            SelectedDevice = deviceManager.FindDevice(controllerAction.DeviceId);
            Channel = controllerAction.Channel;
            IsInvert = controllerAction.IsInvert;
            SaveControllerActionCommand = new Command(async () => await SaveControllerActionAsync());
        }

        public ObservableCollection<Device> Devices { get; }

        public Device SelectedDevice
        {
            get => _selectedDevice;
            set
            {
                // New channel items reset the picker's channel.
                var channel = Channel;
                SetProperty(ref _selectedDevice, value);
                RaisePropertyChanged(nameof(Channels));
                Channel = channel;
            }
        }

        /// <summary>
        /// One entry per device channel, e.g. "1" to "4" for a four-channel device; with no device
        /// the list is empty.
        /// </summary>
        public List<string> Channels => Enumerable.Range(1, SelectedDevice?.NumberOfChannels ?? 0).Select(channel => channel.ToString()).ToList();

        public int Channel
        {
            get => _channel;
            set => SetProperty(ref _channel, value);
        }

        public bool IsInvert { get; set; }

        public ICommand SaveControllerActionCommand { get; }

        private async Task SaveControllerActionAsync()
        {
            // When no device is selected, a null device id is stored.
            _controllerAction.DeviceId = SelectedDevice?.Id;
            _controllerAction.Channel = Channel;
            _controllerAction.IsInvert = IsInvert;
            // An action opened from the profile list is already in the event; a new one from the
            // profile page's add flow is added here, and only once.
            if (!_controllerEvent.ControllerActions.Contains(_controllerAction))
            {
                _controllerEvent.ControllerActions.Add(_controllerAction);
            }

            // Update receives the whole creation that owns the event.
            _creationManager.Update(_creation);
            await NavigationService.NavigateBackAsync();
        }
    }
}
