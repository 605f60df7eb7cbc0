/*
 * Bluetooth LE access in which every peripheral is named by its address string. Scan results
 * arrive through the callback, and the token is used to end the scan; connect and write report
 * success as a bool.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BrickController2.PlatformServices.BluetoothLE
{
    public interface IBluetoothLEService
    {
        Task ScanAsync(Action<string, string, byte[]> peripheralFound, CancellationToken token);
        Task<bool> ConnectAsync(string address);
        Task DisconnectAsync(string address);
        Task<byte[]> ReadAsync(string address, Guid service, Guid characteristic);
        Task<bool> WriteAsync(string address, Guid service, Guid characteristic, byte[] data);
    }
}
