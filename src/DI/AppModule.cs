/*
 * Registers one shared SQLite connection and every type whose name ends in Service or Manager as a
 * singleton, by class and by interfaces. Pages and view models are created anew on each resolve,
 * and view models also get their properties injected.
 */
using System;
using System.IO;
using Autofac;
using BrickController2.UI.Pages;
using BrickController2.UI.ViewModels;
using SQLite;

namespace BrickController2.DI
{
    public class AppModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Both managers receive this one connection to the file in the local application data
            // folder.
            builder.Register(context => new SQLiteConnection(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "database.db3"))).SingleInstance();
            builder.RegisterAssemblyTypes(ThisAssembly).Where(type => type.Name.EndsWith("Service") || type.Name.EndsWith("Manager")).AsSelf().AsImplementedInterfaces().SingleInstance();
            builder.RegisterAssemblyTypes(ThisAssembly).Where(type => type.IsSubclassOf(typeof(PageBase)));
            builder.RegisterAssemblyTypes(ThisAssembly).Where(type => type.IsSubclassOf(typeof(PageViewModelBase))).PropertiesAutowired();
        }
    }
}
