using System.Collections.Generic;
using System.Globalization;
using Formula.Domain;

namespace ZalvoMex.Services
{
    /// <summary> 지역 설정 관련 서비스 인터페이스 </summary>
    public interface IRegionSettingService
    {
        /// <summary>
        /// Resolves the locale for a config URI from the content region settings.
        /// </summary>
        Locale GetLocale(string configUri);
        /// <summary>
        /// Replaces the stored region settings with the given dictionary.
        /// </summary>
        void UpdateDictionary(Dictionary<string, Dictionary<Locale, Locale>> dictionary);
    }

    public partial class RegionSettingService : IRegionSettingService
    {
        /// <summary>
        /// Maps a string key to a locale-to-locale table; it holds whatever UpdateDictionary last
        /// stored.
        /// </summary>
        private Dictionary<string, Dictionary<Locale, Locale>> _contentRegionSettingDictionary;

        /// <summary>
        /// The content locale that the settings of the config URI give for the launcher's culture;
        /// that culture's own locale when they give none.
        /// </summary>
        public Locale GetLocale(string configUri)
        {
            var locale = new Locale(CultureInfo.CurrentUICulture.Name);
            var dictionary = _contentRegionSettingDictionary;
            return configUri != null
                && dictionary != null
                && dictionary.TryGetValue(configUri, out var locales)
                && locales.TryGetValue(locale, out var contentLocale)
                    ? contentLocale
                    : locale;
        }

        public void UpdateDictionary(Dictionary<string, Dictionary<Locale, Locale>> dictionary)
        {
            _contentRegionSettingDictionary = dictionary;
        }
    }
}
