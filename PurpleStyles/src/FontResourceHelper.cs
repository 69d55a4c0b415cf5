using System;
using System.Windows;
using System.Windows.Media;

namespace PurpleStyles
{
    /// <summary>
    /// Controls the switching of application resources between global and language-specific fonts.
    /// </summary>
    public class FontResourceHelper
    {
        /// <summary>
        /// Each key names an application resource. Lookups try "{key}_{languageCode}" first, then
        /// "{key}_global". For "RegularFont" the fallback is "RegularFont_global". A key with
        /// neither variant keeps its current resource value.
        /// </summary>
        private static readonly string[] _fontKeys =
        [
            "RegularFont",
        ];

        /// <summary>
        /// A null or empty languageCode skips the language lookup and goes straight to the global
        /// font.
        /// </summary>
        public static void SetAppLanguageFont(string languageCode)
        {
            foreach (var key in _fontKeys)
            {
                FontFamily? selectedFont = null;

                // Attempt to find a specific font for the language (e.g., RegularFont_zh-CN)
                if (!string.IsNullOrEmpty(languageCode))
                {
                    var languageFontKey = $"{key}_{languageCode}";
                    selectedFont = (FontFamily?)global::System.Windows.Application.Current.TryFindResource(languageFontKey);
                }

                // Fallback to the global font if the specific font is missing or invalid
                if (selectedFont == null || !IsValidTypeface(selectedFont))
                {
                    var globalFontKey = $"{key}_global";
                    selectedFont = (FontFamily?)global::System.Windows.Application.Current.TryFindResource(globalFontKey);
                }

                // Apply the font if a valid one was found
                if (selectedFont != null && IsValidTypeface(selectedFont))
                {
                    // Only written when a usable typeface was found, so a failed lookup never
                    // clears the existing resource.
                    global::System.Windows.Application.Current.Resources[key] = selectedFont;
                }
            }
        }

        /// <summary>
        /// Checks if the font family can provide a valid typeface for basic text rendering.
        /// </summary>
        private static bool IsValidTypeface(FontFamily fontFamily)
        {
            // Any exception counts as invalid, so one bad font cannot stop the loop over the
            // remaining keys.
            try
            {
                var typeface = new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                return typeface.TryGetGlyphTypeface(out _);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
