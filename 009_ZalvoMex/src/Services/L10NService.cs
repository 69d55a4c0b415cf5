using System.Collections.Generic;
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
    }
}
