using System.Collections.Generic;

namespace ZalvoMex.Infrastructure.Dialogs
{
    internal class DialogTypeLocatorCache
    {
        /// <summary>
        /// Plain Dictionary, so callers must serialise access.
        /// </summary>
        private readonly Dictionary<System.Type, System.Type> _cache = new Dictionary<System.Type, System.Type>();
    }
}
