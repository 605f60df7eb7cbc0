// Stand-in for the phone's Bluetooth LE stack: the simulated peripherals of a data file, whose
// characteristics are keyed by their 16-bit UUID; every write is printed and kept in Writes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrickController2.PlatformServices.BluetoothLE;
using Newtonsoft.Json.Linq;

namespace StandInHost
{
    public class BluetoothLEService : IBluetoothLEService
    {
        private readonly List<JObject> _peripherals;
        private readonly HashSet<string> _connected = new HashSet<string>();

        public BluetoothLEService(string dataFile)
        {
            _peripherals = JArray.Parse(File.ReadAllText(dataFile)).Cast<JObject>().ToList();
        }

        public List<(string Address, byte[] Data)> Writes { get; } = new List<(string, byte[])>();

        public Task ScanAsync(Action<string, string, byte[]> peripheralFound, CancellationToken token)
        {
            foreach (var peripheral in _peripherals)
            {
                peripheralFound((string)peripheral["Name"], (string)peripheral["Address"], Convert.FromHexString((string)peripheral["ManufacturerData"]));
            }

            return Task.CompletedTask;
        }

        public Task<bool> ConnectAsync(string address)
        {
            return Task.FromResult(Find(address) != null && _connected.Add(address));
        }

        public Task DisconnectAsync(string address)
        {
            _connected.Remove(address);
            return Task.CompletedTask;
        }

        public Task<byte[]> ReadAsync(string address, Guid service, Guid characteristic)
        {
            return Task.FromResult(Convert.FromHexString((string)Find(address)["Characteristics"][characteristic.ToString().Substring(4, 4)]));
        }

        /// <summary>
        /// Here service and characteristic are ignored and every write is accepted while connected,
        /// whereas a real BLE write goes to that one characteristic of the peripheral.
        /// </summary>
        public Task<bool> WriteAsync(string address, Guid service, Guid characteristic, byte[] data)
        {
            if (!_connected.Contains(address))
            {
                return Task.FromResult(false);
            }

            Console.WriteLine($"BLE write {address}: {Convert.ToHexString(data)}");
            Writes.Add((address, data));
            return Task.FromResult(true);
        }

        private JObject Find(string address)
        {
            return _peripherals.FirstOrDefault(peripheral => (string)peripheral["Address"] == address);
        }
    }
}
