/*
 * Base for page view models, giving them the navigation, translation, dialog and shared file
 * storage services, plus hooks for when a page appears and disappears. The helpers chain dialogs:
 * asking for a name, confirming a delete, picking a file to import and asking for a file name to
 * export into shared storage.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrickController2.Helpers;
using BrickController2.PlatformServices.SharedFileStorage;
using BrickController2.UI.Services.Dialog;
using BrickController2.UI.Services.Navigation;
using BrickController2.UI.Services.Translation;

namespace BrickController2.UI.ViewModels
{
    public abstract class PageViewModelBase : NotifyPropertyChangedSource
    {
        // Set by the container after construction.
        public INavigationService NavigationService { protected get; set; }
        public ITranslationService TranslationService { protected get; set; }
        public IDialogService DialogService { protected get; set; }
        public ISharedFileStorageService SharedFileStorageService { get; set; }

        public virtual void OnAppearing()
        {
        }

        public virtual void OnDisappearing()
        {
        }

        protected string Translate(string key)
        {
            return TranslationService.Translate(key);
        }

        protected async Task AskNameAsync(string titleKey, string initialValue, Action<string> use)
        {
            var name = await DialogService.ShowInputDialogAsync(Translate(titleKey), null, initialValue);
            // A cancelled dialog gives null and nothing happens; blank text shows a warning;
            // anything else is trimmed before use, so "  Car " becomes "Car".
            if (name != null && string.IsNullOrWhiteSpace(name))
            {
                await DialogService.ShowMessageBoxAsync(Translate("Warning"), Translate("NameCannotBeEmpty"));
            }
            else if (name != null)
            {
                use(name.Trim());
            }
        }

        protected async Task DeleteAsync(string name, Action delete)
        {
            // The question reads as the translated prompt, a space, the name and "?".
            if (await DialogService.ShowQuestionDialogAsync(Translate("Confirm"), $"{Translate("AreYouSureToDelete")} {name}?"))
            {
                delete();
            }
        }

        protected async Task ImportAsync(string extension, Action<string> import)
        {
            // File names are listed without extension and sorted, e.g. Car.bc2c shows as "Car" for
            // extension ".bc2c".
            var files = Directory.GetFiles(SharedFileStorageService.SharedStorageDirectory, $"*{extension}").Select(Path.GetFileNameWithoutExtension).OrderBy(file => file).ToList();
            if (files.Count == 0)
            {
                await DialogService.ShowMessageBoxAsync(Translate("Import"), Translate("NoFilesToImport"));
                return;
            }

            var file = await DialogService.ShowSelectionDialogAsync(files, Translate("Import"));
            if (file == null)
            {
                return;
            }

            // Exceptions from the import action are caught and shown as a warning, not rethrown.
            try
            {
                import(Path.Combine(SharedFileStorageService.SharedStorageDirectory, file + extension));
            }
            catch (Exception)
            {
                await DialogService.ShowMessageBoxAsync(Translate("Warning"), Translate("FailedToImport"));
            }
        }

        protected Task ExportAsync(string name, string extension, Action<string> export)
        {
            // The name the user confirms becomes the file name, so "Car" with ".bc2p" writes
            // Car.bc2p in the shared directory; a blank or cancelled name exports nothing.
            return AskNameAsync("Export", name, fileName => export(Path.Combine(SharedFileStorageService.SharedStorageDirectory, fileName + extension)));
        }
    }
}
