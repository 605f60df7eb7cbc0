// Stand-in for the phone that hosts the app: it starts it with the platform's services of stubs/
// and makes the lifecycle calls that a phone's Forms platform makes.
using System;
using System.IO;
using Autofac;
using BrickController2;
using BrickController2.PlatformServices.BluetoothLE;
using BrickController2.PlatformServices.GameController;
using BrickController2.PlatformServices.SharedFileStorage;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandInHost
{
    public class Host
    {
        // The data folder stands for the app's private folder on the phone.
        public Host(string dataFolder, string sharedFolder)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(dataFolder).FullName);
            Device.PlatformServices = new FormsPlatform();
            DependencyService.Register<ISystemResourcesProvider, FormsPlatform>();

            BluetoothLE = new BluetoothLEService(Path.Combine(AppContext.BaseDirectory, "peripherals.json"));
            GameController = new GameControllerService();
            var app = new App(builder =>
            {
                builder.RegisterInstance(new SharedFileStorageService(sharedFolder)).As<ISharedFileStorageService>();
                builder.RegisterInstance(BluetoothLE).As<IBluetoothLEService>();
                builder.RegisterInstance(GameController).As<IGameControllerService>();
            });

            app.SendStart();
            var navigationPage = (NavigationPage)app.MainPage;
            navigationPage.Pushed += (sender, e) =>
            {
                var stack = navigationPage.Navigation.NavigationStack;
                stack[stack.Count - 2].SendDisappearing();
                e.Page.SendAppearing();
            };
            navigationPage.Popped += (sender, e) =>
            {
                e.Page.SendDisappearing();
                navigationPage.CurrentPage.SendAppearing();
            };
            navigationPage.SendAppearing();
        }

        public BluetoothLEService BluetoothLE { get; }
        public GameControllerService GameController { get; }
        public Page CurrentPage => ((NavigationPage)Application.Current.MainPage).CurrentPage;
    }
}
