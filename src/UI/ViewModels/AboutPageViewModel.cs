/*
 * Exposes the version of the assembly that holds App as dotted text.
 */
namespace BrickController2.UI.ViewModels
{
    public class AboutPageViewModel : PageViewModelBase
    {
        public string Version => typeof(App).Assembly.GetName().Version.ToString();
    }
}
