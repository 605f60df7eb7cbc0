/*
 * Loads saved devices from both SQLite tables into one observable list and gives each one the
 * Bluetooth service. During a scan it adds newly seen devices, recognized by their advertised
 * manufacturer data. New devices are saved before they appear in the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrickController2.PlatformServices.BluetoothLE;
using SQLite;

namespace BrickController2.DeviceManagement
{
    public class DeviceManager
    {
        private readonly SQLiteConnection _database;
        private readonly IBluetoothLEService _bluetoothLE;

        public DeviceManager(SQLiteConnection database, IBluetoothLEService bluetoothLE)
        {
            _database = database;
            _bluetoothLE = bluetoothLE;
            _database.CreateTable<BuWizzDevice>();
            _database.CreateTable<BuWizz2Device>();
            // BuWizz rows come first, then BuWizz2, each read from the table of its own type.
            Devices = new ObservableCollection<Device>(_database.Table<BuWizzDevice>().Cast<Device>().Concat(_database.Table<BuWizz2Device>()));
            foreach (var device in Devices)
            {
                device.BluetoothLE = bluetoothLE;
            }
        }

        public ObservableCollection<Device> Devices { get; }

        public Device FindDevice(string id)
        {
            // Returns null when no device has the id.
            return Devices.FirstOrDefault(device => device.Id == id);
        }

        public async Task ScanAsync()
        {
            // The scan is cancelled after 10 seconds.
            using (var tokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
            {
                await _bluetoothLE.ScanAsync(OnPeripheralFound, tokenSource.Token);
            }
        }

        public void RenameDevice(Device device, string name)
        {
            device.Name = name;
            // sqlite-net picks the table from the object's runtime type, so the row in the
            // matching device table is updated by Id.
            _database.Update(device);
        }

        private void OnPeripheralFound(string name, string address, byte[] manufacturerData)
        {
            // Bytes become upper-case hex pairs joined by dashes, e.g. {0x0A, 0xFF} → "0A-FF".
            var advertisement = BitConverter.ToString(manufacturerData);
            // The longer BuWizz2 prefix is tested first; data matching neither prefix yields null
            // and is ignored.
            var device = advertisement.StartsWith("4E-05-42-57-00") ? new BuWizz2Device() : advertisement.StartsWith("48-4D") ? (Device)new BuWizzDevice() : null;
            // A device is added once per address, because Id is set to the address and a repeat
            // sighting finds it.
            if (device == null || FindDevice(address) != null)
            {
                return;
            }

            device.Id = device.Address = address;
            device.Name = name;
            device.BluetoothLE = _bluetoothLE;
            _database.Insert(device);
            Devices.Add(device);
        }
    }
}
