/*
 * Translates keys using key=value lines read once from an embedded resource; unknown keys come
 * back unchanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BrickController2.UI.Services.Translation
{
    public class TranslationService : ITranslationService
    {
        /// <summary>
        /// Splits at the first '=', so "Title=A=B" maps Title to "A=B"; lines without '=' are
        /// skipped, and a repeated key makes ToDictionary throw.
        /// </summary>
        private static readonly Dictionary<string, string> Texts = new StreamReader(typeof(TranslationService).Assembly.GetManifestResourceStream("BrickController2.UI.Resources.Texts.txt"))
            .ReadToEnd().Split('\n').Where(line => line.Contains("=")).ToDictionary(line => line.Substring(0, line.IndexOf('=')), line => line.Substring(line.IndexOf('=') + 1));

        public string Translate(string key)
        {
            return Texts.TryGetValue(key, out var text) ? text : key;
        }
    }
}
