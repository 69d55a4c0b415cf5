using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using CefSharp;
using Formula.Services.Log.Handlers;
using ZalvoMex.Models.WebControl;
using ZalvoMex.Services;
using ZalvoMex.Services.Account;
using Splat;
using ZalvoMex.Cef.CefHandlers;
using ZalvoMex.Cef.CefHandlers.Context;
using ZalvoMex.Services.Agent;
using ZalvoMex.Models.EntityButtonType;
using ZalvoMex.Services.Web;
using Formula.Storage;
using System.IO.Compression;
using CefSharp.WinForms;
using MessageBox = System.Windows.MessageBox;
using ZalvoMex.Properties;
using WPFLocalizeExtension.Engine;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using Formula.Core.Logger;
using Formula.Services.Log.Extensions;
using ZalvoMex.Cef.CefHandlers.Response.Enum;
using Path = System.IO.Path;
using ZalvoMex.Utilities;
using Formula.Services.Platform.Threading;
using ZalvoMex.Resources.Messages;
using System.Reactive;
using System.Net.NetworkInformation;
using System.Reactive.Linq;
using ZalvoMex.Models;
using ZalvoMex.Validators;
using System.Reactive.Disposables;
using ZalvoMex.Helpers;
using Formula.Infrastructure.Models.Security.Encoder;
using ZalvoMex.Properties.BRObj;
using ZalvoMex.CefObjects.Node;
using Formula.Services.Platform.IO;
using Formula.Services.Platform.Win32;
using ZalvoMex.Models.Cef;
using ZalvoMex.Extensions;
using ZalvoMex.Models.MessageBox;
using ZalvoMex.Services.Modules;
using ReactiveUI.Legacy;
using UserControl = System.Windows.Controls.UserControl;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Windows.Interop;
using CefSharp.Enums;
using ZalvoMex.CefObjects.Node.NPPP;
using Formula.Services.Platform.Security;
using ZalvoMex.Models.WebControl.JSONObjects.V2;
using ZalvoMex.Models.WebControl.JSONObjects;
using ZalvoMex.Models.WebControl.JSONObjects.DataType;
using ZalvoMex.CefObjects.Node.NCVLP;
using CefSharp.SchemeHandler;

namespace ZalvoMex.Cef
{
    /// <summary>
    /// ChromiumWebBrowser 컨텍스트 별 관리자
    /// </summary>
    public class ChromiumWebBrowserManager
    {
        /// <summary>
        /// Chromium preference name for the language list sent in the Accept-Language header.
        /// </summary>
        private const string WebLanguagesKey = "intl.accept_languages";
        /// <summary>
        /// Static, so one initialisation result is shared by all managers, and callers can await
        /// its Task to wait for it.
        /// </summary>
        private static readonly TaskCompletionSource<bool> _cefInitializationSource;
        /// <summary>
        /// Static flag shared by every manager instance.
        /// </summary>
        private static int _firewallAuthorizationStarted;
        /// <summary>
        /// One context per key. The dictionary is concurrent, so contexts can be added and looked
        /// up from several threads without a lock.
        /// </summary>
        private readonly ConcurrentDictionary<WebBrowserKey, WebBrowserContext> _webBrowserContexts;
    }
}
