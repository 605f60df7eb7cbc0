/*
 * Builds a page for a view model type and pushes it onto, or pops it from, the main page's
 * navigation stack. The view model is resolved from the Autofac scope with the given arguments.
 * The matching page type is then found by name and resolved with that view model.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using BrickController2.UI.Pages;
using BrickController2.UI.ViewModels;
using Xamarin.Forms;

namespace BrickController2.UI.Services.Navigation
{
    public class NavigationService : INavigationService
    {
        private readonly ILifetimeScope _scope;

        public NavigationService(ILifetimeScope scope)
        {
            _scope = scope;
        }

        private static INavigation Navigation => Application.Current.MainPage.Navigation;

        public Task NavigateToAsync<T>(params object[] parameters) where T : PageViewModelBase
        {
            return Navigation.PushAsync(CreatePage(typeof(T), parameters));
        }

        public Task NavigateBackAsync()
        {
            return Navigation.PopAsync();
        }

        public Page CreatePage(Type viewModelType, params object[] parameters)
        {
            // Each argument fills a constructor parameter whose type accepts the argument's
            // runtime type; for example, (creation, event, action) go to
            // ControllerActionPageViewModel, while the container supplies CreationManager and
            // DeviceManager.
            var vm = _scope.Resolve(viewModelType, parameters.Select(p => new ResolvedParameter((info, context) => info.ParameterType.IsInstanceOfType(p), (info, context) => p)));
            // The page of XyzPageViewModel is XyzPage.
            var pageType = typeof(PageBase).Assembly.GetType($"{typeof(PageBase).Namespace}.{viewModelType.Name.Replace("ViewModel", string.Empty)}");
            return (Page)_scope.Resolve(pageType, new TypedParameter(typeof(PageViewModelBase), vm));
        }
    }
}
