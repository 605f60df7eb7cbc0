/*
 * Base for a Bluetooth LE device saved in SQLite. Subclasses supply the service and characteristic
 * to write, and turn the four channel values into a message. Each SetOutput stores one value in
 * Outputs and sends the encoding of all four, so channels not being set keep their last value.
 * Connection state, battery and version text are read on connect and kept out of the table.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using BrickController2.Helpers;
using BrickController2.PlatformServices.BluetoothLE;
using SQLite;

namespace BrickController2.DeviceManagement
{
    // Each type of device is stored in a table of its own.
    public abstract class Device : NotifyPropertyChangedSource
    {
        private string _name;

        [PrimaryKey]
        public string Id { get; set; }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public string Address { get; set; }

        public abstract DeviceType DeviceType { get; }
        public int NumberOfChannels => 4;
        public string BatteryVoltageSign => "%";
        [Ignore]
        public DeviceState DeviceState { get; private set; }
        [Ignore]
        public string BatteryVoltage { get; private set; }
        [Ignore]
        public string FirmwareVersion { get; private set; }
        [Ignore]
        public string HardwareVersion { get; private set; }

        /// <summary>
        /// Must be set before ConnectAsync or any write; DeviceManager assigns it to every device
        /// it loads or finds.
        /// </summary>
        internal IBluetoothLEService BluetoothLE { get; set; }

        /// <summary>
        /// Indexed by channel 0..3, and every value starts at 0.
        /// </summary>
        protected float[] Outputs { get; } = new float[4];
        protected abstract Guid ServiceUuid { get; }
        protected abstract Guid CharacteristicUuid { get; }

        public async Task ConnectAsync()
        {
            // A failed connect leaves the state and readings unchanged.
            if (!await BluetoothLE.ConnectAsync(Address))
            {
                return;
            }

            // The standard Device Information and Battery services.
            FirmwareVersion = Encoding.UTF8.GetString(await ReadAsync("180a", "2a26"));
            HardwareVersion = Encoding.UTF8.GetString(await ReadAsync("180a", "2a27"));
            // Only the first byte is kept, shown as a decimal number, e.g. 87 → "87".
            BatteryVoltage = (await ReadAsync("180f", "2a19"))[0].ToString();
            SetDeviceState(DeviceState.Connected);
        }

        public async Task DisconnectAsync()
        {
            await BluetoothLE.DisconnectAsync(Address);
            SetDeviceState(DeviceState.Disconnected);
        }

        public void SetOutput(int channel, float value)
        {
            // A channel outside 0..3 throws before anything is sent.
            Outputs[channel] = value;
            Write(CreateOutputMessage());
        }

        public abstract void SetOutputLevel(int level);

        protected abstract byte[] CreateOutputMessage();

        protected void Write(byte[] data)
        {
            // The returned task is not awaited, so Write returns before the write completes.
            BluetoothLE.WriteAsync(Address, ServiceUuid, CharacteristicUuid, data);
        }

        private Task<byte[]> ReadAsync(string service, string characteristic)
        {
            // Expands a 16-bit id into the Bluetooth base UUID, e.g. "180f" →
            // 0000180f-0000-1000-8000-00805f9b34fb.
            return BluetoothLE.ReadAsync(Address, new Guid($"0000{service}-0000-1000-8000-00805f9b34fb"), new Guid($"0000{characteristic}-0000-1000-8000-00805f9b34fb"));
        }

        private void SetDeviceState(DeviceState deviceState)
        {
            DeviceState = deviceState;
            // A null name tells bindings that every property changed, so the versions and battery
            // refresh along with the state.
            RaisePropertyChanged(null);
        }
    }
}
