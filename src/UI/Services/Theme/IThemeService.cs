/*
 * Gets or sets the active theme, light or dark.
 */
namespace BrickController2.UI.Services.Theme
{
    public interface IThemeService
    {
        ThemeType CurrentTheme { get; set; }
    }
}
