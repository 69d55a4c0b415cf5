using System.Collections.Generic;
using System.Globalization;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.SelfUpdate;

namespace ZalvoMex.Services
{
    public interface IL10NService
    {
        string GetValueOrKey(string key);

        bool HasKey(string key);

        void UpdateL10NDictionary(Dictionary<string, Dictionary<string, string>> l10NDictionary);
    }

    public class L10NService : IL10NService
    {
        /// <summary>
        /// This is a two-level lookup. The field is not readonly, so UpdateL10NDictionary can swap
        /// in a whole new table.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _l10NDictionary;

        /// <summary>
        /// The text of the key in the language the launcher shows (the culture name is the first
        /// level of the table); the key itself when there is none.
        /// </summary>
        public string GetValueOrKey(string key)
        {
            return TryGetValue(key, out var value) ? value : key;
        }

        public bool HasKey(string key)
        {
            return TryGetValue(key, out _);
        }

        public void UpdateL10NDictionary(Dictionary<string, Dictionary<string, string>> l10NDictionary)
        {
            _l10NDictionary = l10NDictionary;
        }

        private bool TryGetValue(string key, out string value)
        {
            value = null;
            var dictionary = _l10NDictionary;
            return key != null
                && dictionary != null
                && dictionary.TryGetValue(CultureInfo.CurrentUICulture.Name, out var values)
                && values.TryGetValue(key, out value);
        }
    }
}
