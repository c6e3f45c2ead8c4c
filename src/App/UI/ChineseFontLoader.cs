/*
 * Loads the font asset at FONT_DIR from Resources for LanguageFont when the locale is Simplified
 * Chinese. GetCorrespondingFont loads synchronously and returns null with a warning when nothing
 * is found or the asset is not a Font.
 */
using System.Collections;
using UnityEngine;
using Fenremex.Core.IOC;

namespace Fenremex.App.UI
{
    /// <summary>
    /// The font loader for chinese. Loads the chinese font from the resources.
    /// </summary>
    [Singleton]
    public class ChineseFontLoader
    {
        const string FONT_DIR = "Fonts/Yuanti/Yuanti";

        [Fenremex.Core.IOC.Inject]
        public ChineseFontLoader()
        {
        }

        public Font GetCorrespondingFont()
        {
            Font font = Resources.Load(FONT_DIR) as Font;

            if (font != null)
            {
                return font;
            }

            Debug.LogWarning("multilanguage.LanguageFont: Font could not be loaded");
            return null;
        }

        public IEnumerator LoadResourceAsync()
        {
            ResourceRequest request = Resources.LoadAsync(FONT_DIR);
            // Yielding the request resumes the coroutine once the asynchronous load has finished;
            // the loaded asset is not stored here.
            yield return request;
        }
    }
}
