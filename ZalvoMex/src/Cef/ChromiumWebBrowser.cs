/*
 * Extends the CefSharp WPF browser with a 96 DPI base and a view rectangle override. The override
 * is volatile, so a read on another thread sees the latest write.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Shell;
using CefSharp;
using CefSharp.Wpf;
using ZalvoMex.Cef.CefHandlers;
using Formula.Services.Log.Handlers;
using Splat;
using Formula.Storage;
using System.IO.Compression;
using ZalvoMex.Properties;
using ZalvoMex.Services.WebService;

namespace ZalvoMex.Cef
{
    // https://bitbucket.org/chromiumembedded/cef/wiki/GeneralUsage.md#markdown-header-how-to-create-an-offscreen-rendering
    /// <summary>
    /// CefSharp.Wpf.ChromiumWebBrowser을 확장한 클래스
    /// </summary>
    public class ChromiumWebBrowser : CefSharp.Wpf.ChromiumWebBrowser
    {
        private const int DefaultDpi = 96;
        private volatile object _viewRectOverride;
    }
}
