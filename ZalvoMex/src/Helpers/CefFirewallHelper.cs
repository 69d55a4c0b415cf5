/*
 * Holds the CefSharp browser subprocess's file name and a display name made by putting PURPLE. in
 * front of it.
 */
using ZalvoMex.Properties;
using ZalvoMex.Services;

namespace ZalvoMex.Helpers
{
    public static class CefFirewallHelper
    {
        private const string CefProgram = "cefsharp.browsersubprocess.exe"; 
        private const string DisplayName = "PURPLE." + CefProgram;
    }
}
