/*
 * Drives one output channel of a device from a UI value. Each Output set is sent to the device
 * scaled by one hundredth, so 50 becomes 0.5, and TouchUpCommand sets it back to 0.
 */
using System.Windows.Input;
using BrickController2.Helpers;
using Xamarin.Forms;
using Device = BrickController2.DeviceManagement.Device;

namespace BrickController2.UI.ViewModels
{
    public class DeviceOutputViewModel : NotifyPropertyChangedSource
    {
        private int _output;

        public DeviceOutputViewModel(Device device, int channel)
        {
            Device = device;
            Channel = channel;
            TouchUpCommand = new Command(() => Output = 0);
        }

        public Device Device { get; }
        public int Channel { get; }

        public int Output
        {
            get => _output;
            set
            {
                SetProperty(ref _output, value);
                // The value is sent even when SetProperty reports no change.
                Device.SetOutput(Channel, value / 100f);
            }
        }

        public ICommand TouchUpCommand { get; }
    }
}
