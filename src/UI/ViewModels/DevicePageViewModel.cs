/*
 * Shows one device with one output control per channel, renaming, and output level selection for
 * the two BuWizz device types. The device connects when the page appears and disconnects when it
 * disappears.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BrickController2.DeviceManagement;
using Xamarin.Forms;
using Device = BrickController2.DeviceManagement.Device;

namespace BrickController2.UI.ViewModels
{
    public class DevicePageViewModel : PageViewModelBase
    {
        public DevicePageViewModel(DeviceManager deviceManager, Device device)
        {
            Device = device;
            // Channels are numbered from 0, so a four-channel device gets controls 0 to 3.
            DeviceOutputs = Enumerable.Range(0, device.NumberOfChannels).Select(channel => new DeviceOutputViewModel(device, channel)).ToList();
            RenameCommand = new Command(async () => await AskNameAsync("DeviceName", Device.Name, name => deviceManager.RenameDevice(Device, name)));
            // Both commands are the same instance and forward the chosen int level to the device.
            BuWizzOutputLevelChangedCommand = BuWizz2OutputLevelChangedCommand = new Command<int>(Device.SetOutputLevel);
        }

        public Device Device { get; }
        public bool IsBuWizzDevice => Device.DeviceType == DeviceType.BuWizz;
        public bool IsBuWizz2Device => Device.DeviceType == DeviceType.BuWizz2;
        /// <summary>
        /// Starting levels shown before any change; they are not read from the device.
        /// </summary>
        public int BuWizzOutputLevel { get; set; } = 1;
        public int BuWizz2OutputLevel { get; set; } = 1;
        public List<DeviceOutputViewModel> DeviceOutputs { get; }

        public ICommand RenameCommand { get; }
        public ICommand BuWizzOutputLevelChangedCommand { get; }
        public ICommand BuWizz2OutputLevelChangedCommand { get; }

        public override async void OnAppearing()
        {
            await Device.ConnectAsync();
        }

        public override async void OnDisappearing()
        {
            await Device.DisconnectAsync();
        }
    }
}
