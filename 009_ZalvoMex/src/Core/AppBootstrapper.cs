using System;

namespace ZalvoMex.Core
{
    public class AppBootstrapper
    {
        private static readonly Type[] _cachedTypes;
    }
}
