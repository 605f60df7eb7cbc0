/*
 * Maps a text key to its display text.
 */
namespace BrickController2.UI.Services.Translation
{
    public interface ITranslationService
    {
        string Translate(string key);
    }
}
