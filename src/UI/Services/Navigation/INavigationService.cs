using System.Threading.Tasks;
using BrickController2.UI.ViewModels;

namespace BrickController2.UI.Services.Navigation
{
    public interface INavigationService
    {
        /// <param name="parameters">Each goes to the view model's constructor parameter of its type.</param>
        Task NavigateToAsync<T>(params object[] parameters) where T : PageViewModelBase;
        Task NavigateBackAsync();
    }
}
