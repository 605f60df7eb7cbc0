/*
 * The two themes; Light is the default value.
 */
namespace BrickController2.UI.Services.Theme
{
    public enum ThemeType
    {
        Light,
        Dark
    }
}
