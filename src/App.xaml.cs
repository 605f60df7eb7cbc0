/*
 * Builds the dependency container, applies the stored theme and opens the creation list as the
 * root of a navigation page. It also forwards the application's sleep and resume notifications to
 * the shared background service, which pages listen to.
 */
using System;
using Autofac;
using BrickController2.DI;
using BrickController2.UI.Services.Background;
using BrickController2.UI.Services.Navigation;
using BrickController2.UI.Services.Theme;
using BrickController2.UI.ViewModels;
using Xamarin.Forms;

namespace BrickController2
{
    public partial class App : Application
    {
        private readonly BackgroundService _backgroundService;

        public App(Action<ContainerBuilder> platformRegistrations)
        {
            InitializeComponent();

            var builder = new ContainerBuilder();
            builder.RegisterModule<AppModule>();
            // Platform registrations run after the module, so in Autofac a platform type
            // registered for the same service replaces the module's default.
            platformRegistrations(builder);
            var container = builder.Build();

            // Applies the stored theme.
            container.Resolve<IThemeService>();
            // Kept so OnSleep and OnResume can raise its events; it is a singleton, so every page
            // that resolves it gets this same instance.
            _backgroundService = container.Resolve<BackgroundService>();
            MainPage = new NavigationPage(container.Resolve<NavigationService>().CreatePage(typeof(CreationListPageViewModel)));
        }

        protected override void OnSleep()
        {
            _backgroundService.FireApplicationSleepEvent();
        }

        protected override void OnResume()
        {
            _backgroundService.FireApplicationResumeEvent();
        }
    }
}
