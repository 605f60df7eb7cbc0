/*
 * Lets the user pick a theme from the names of the ThemeType enum and hands the choice to the
 * theme service.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BrickController2.UI.Services.Theme;
using Xamarin.Forms;

namespace BrickController2.UI.ViewModels
{
    public class SettingsPageViewModel : PageViewModelBase
    {
        private readonly IThemeService _themeService;

        public SettingsPageViewModel(IThemeService themeService)
        {
            _themeService = themeService;
            SelectThemeCommand = new Command(async () => await SelectThemeAsync());
        }

        public ThemeType CurrentTheme => _themeService.CurrentTheme;

        public ICommand SelectThemeCommand { get; }

        private async Task SelectThemeAsync()
        {
            var theme = await DialogService.ShowSelectionDialogAsync(Enum.GetNames(typeof(ThemeType)), Translate("Theme"));
            // A null result changes nothing. Otherwise the picked name is parsed back to its enum
            // value, and CurrentTheme is raised so the displayed theme name updates.
            if (theme != null)
            {
                _themeService.CurrentTheme = (ThemeType)Enum.Parse(typeof(ThemeType), theme);
                RaisePropertyChanged(nameof(CurrentTheme));
            }
        }
    }
}
