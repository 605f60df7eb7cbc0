/*
 * Kind of controller input; the image converter gives Axis its own icon and shows anything else as
 * a button.
 */
namespace BrickController2.PlatformServices.GameController
{
    public enum GameControllerEventType
    {
        Button,
        Axis
    }
}
