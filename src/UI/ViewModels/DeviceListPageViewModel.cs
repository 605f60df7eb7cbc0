/*
 * Lists the devices known to the device manager, sharing its collection, starts a scan on request
 * and opens the device page for a tapped device.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using BrickController2.DeviceManagement;
using Xamarin.Forms;
using Device = BrickController2.DeviceManagement.Device;

namespace BrickController2.UI.ViewModels
{
    public class DeviceListPageViewModel : PageViewModelBase
    {
        public DeviceListPageViewModel(DeviceManager deviceManager)
        {
            Devices = deviceManager.Devices;
            ScanCommand = new Command(async () => await deviceManager.ScanAsync());
            // The tapped device becomes the device page's constructor argument.
            DeviceTappedCommand = new Command<Device>(async device => await NavigationService.NavigateToAsync<DevicePageViewModel>(device));
        }

        public ObservableCollection<Device> Devices { get; }

        public ICommand ScanCommand { get; }
        public ICommand DeviceTappedCommand { get; }
    }
}
