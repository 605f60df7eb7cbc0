/*
 * Switches a fixed set of color resources in the running application between their light values
 * and built-in dark values. The chosen theme is kept in a text file in local application data. The
 * light values are captured from the resources by a field initializer, before the constructor
 * applies any saved theme, so those resources must already hold their light values when the
 * service is created.
 */
using System;
using System.IO;
using System.Linq;
using Xamarin.Forms;

namespace BrickController2.UI.Services.Theme
{
    public class ThemeService : IThemeService
    {
        private static readonly string[] ColorKeys = { "PageBackgroundColor", "NavigationBarItemColor", "DeleteSwipeItemBackgroundColor", "EditableTextColor", "PrimaryColor", "NegativeColor" };
        /// <summary>
        /// Matches ColorKeys by index: DarkColors[i] replaces the resource named ColorKeys[i].
        /// </summary>
        private static readonly Color[] DarkColors = { Color.FromHex("#121212"), Color.White, Color.FromHex("#B00020"), Color.FromHex("#82B1FF"), Color.FromHex("#90CAF9"), Color.FromHex("#EF9A9A") };

        private readonly string _themeFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "theme.txt");
        private readonly object[] _lightColors = ColorKeys.Select(key => Application.Current.Resources[key]).ToArray();
        private ThemeType _currentTheme;

        public ThemeService()
        {
            // A missing file or text that does not parse leaves the theme at Light, the enum
            // default.
            Enum.TryParse(File.Exists(_themeFile) ? File.ReadAllText(_themeFile) : null, out _currentTheme);
            Apply();
        }

        public ThemeType CurrentTheme
        {
            get => _currentTheme;
            set
            {
                _currentTheme = value;
                File.WriteAllText(_themeFile, value.ToString());
                Apply();
            }
        }

        private void Apply()
        {
            for (var i = 0; i < ColorKeys.Length; i++)
            {
                Application.Current.Resources[ColorKeys[i]] = _currentTheme == ThemeType.Dark ? DarkColors[i] : _lightColors[i];
            }
        }
    }
}
