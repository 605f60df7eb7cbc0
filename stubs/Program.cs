// Starts the app on the stand-in host and prints what its main page shows.
using System;
using System.IO;
using BrickController2.UI.ViewModels;

namespace StandInHost
{
    public static class Program
    {
        public static void Main()
        {
            var home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            var host = new Host(Environment.GetEnvironmentVariable("BRICKCONTROLLER_DATA") ?? Path.Combine(home, ".brickcontroller2"), Environment.GetEnvironmentVariable("BRICKCONTROLLER_SHARED") ?? Path.Combine(home, "BrickController2"));

            Console.WriteLine(host.CurrentPage.Title);
            foreach (var creation in ((CreationListPageViewModel)host.CurrentPage.BindingContext).Creations)
            {
                Console.WriteLine($"  {creation.Name}");
            }
        }
    }
}
