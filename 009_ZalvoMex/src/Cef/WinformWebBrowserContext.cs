using System;
using System.Windows.Forms.Integration;
using CefSharp;

namespace ZalvoMex.Cef
{
    public partial class WinformWebBrowserContext : WebBrowserContext
    {
        private Action<IWebBrowser> _configAction;
        private bool _disposed;
        /// <summary>
        /// WindowsFormsHost places the WinForms browser control into the WPF tree.
        /// </summary>
        private WindowsFormsHost _host;
    }
}
