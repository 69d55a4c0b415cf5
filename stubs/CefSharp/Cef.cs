// Stands in for CefSharp's Cef and its settings: initialization once per process, with the custom schemes it is given.
using System;
using System.Collections.Generic;

namespace CefSharp
{
    public static class Cef
    {
        private static readonly Dictionary<string, ISchemeHandlerFactory> _schemes = new Dictionary<string, ISchemeHandlerFactory>(StringComparer.OrdinalIgnoreCase);

        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Like CefSharp, only the first call in a process initializes.
        /// </summary>
        public static bool Initialize(CefSettings settings)
        {
            lock (_schemes)
            {
                if (IsInitialized)
                    return false;
                foreach (var scheme in settings.CefCustomSchemes)
                    _schemes[scheme.SchemeName] = scheme.SchemeHandlerFactory;
                return IsInitialized = true;
            }
        }

        internal static bool IsCustomScheme(string schemeName, out ISchemeHandlerFactory factory)
        {
            lock (_schemes)
                return _schemes.TryGetValue(schemeName, out factory);
        }
    }

    public class CefSettings
    {
        public IList<CefCustomScheme> CefCustomSchemes { get; } = new List<CefCustomScheme>();

        public void RegisterScheme(CefCustomScheme scheme) => CefCustomSchemes.Add(scheme);
    }

    public class CefCustomScheme
    {
        public string SchemeName { get; set; }

        public ISchemeHandlerFactory SchemeHandlerFactory { get; set; }
    }
}
