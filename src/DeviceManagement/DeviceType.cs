/*
 * Model of a device; each Device subclass returns one of these values.
 */
namespace BrickController2.DeviceManagement
{
    public enum DeviceType
    {
        BuWizz,
        BuWizz2
    }
}
