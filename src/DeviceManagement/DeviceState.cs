/*
 * Connection state of a device, kept in memory only and set by its connect and disconnect calls.
 */
namespace BrickController2.DeviceManagement
{
    public enum DeviceState
    {
        Disconnected,
        Connected
    }
}
