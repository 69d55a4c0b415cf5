/*
 * Keeps the window type found for each view model type. Add overwrites an existing entry, and Get
 * returns null for an unknown type, which the locator reads as a miss.
 */
using System.Collections.Generic;

namespace ZalvoMex.Infrastructure.Dialogs
{
    internal class DialogTypeLocatorCache
    {
        /// <summary>
        /// Plain Dictionary, so callers must serialise access.
        /// </summary>
        private readonly Dictionary<System.Type, System.Type> _cache = new Dictionary<System.Type, System.Type>();

        public void Add(System.Type viewModelType, System.Type dialogType) => _cache[viewModelType] = dialogType;

        public System.Type Get(System.Type viewModelType) => _cache.TryGetValue(viewModelType, out var dialogType) ? dialogType : null;
    }
}
