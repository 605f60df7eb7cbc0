/*
 * Where one controller event sends its value: a device by id, a channel on it and an invert flag,
 * saved only inside the profile JSON.
 */
namespace BrickController2.CreationManagement
{
    public class ControllerAction
    {
        public string DeviceId { get; set; }
        public int Channel { get; set; }
        public bool IsInvert { get; set; }
    }
}
