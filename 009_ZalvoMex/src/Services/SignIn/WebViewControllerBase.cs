using System.Security.Policy;
using CefSharp;
using CefSharp.Wpf;
using Formula.Core.Extensions;
using Formula.Packages;
using Formula.Services.Log.Data.Command;
using Formula.Services.Log.Handlers;
using ZalvoMex.Core.Enums;
using ZalvoMex.Properties;
using ZalvoMex.ViewModels;
using System.Threading.Tasks;
using Formula.Services.Login;
using Formula.Services.Security;
using Formula.View.Core;
using Splat;
using System.Windows.Interop;
using Formula.Services.Net.Http;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Shows a web form and completes a task when a result message arrives or the form is
    /// cancelled.
    /// </summary>
    public abstract class WebViewControllerBase<T, TParam, TResultMessage>
    {
        /// <summary>
        /// Pixels reserved for the title bar above the page.
        /// </summary>
        private const int WebViewTitleBarHeight = 38;
        protected const int WebViewWidth = 450;
        protected const int WebViewHeight = 773;
        /// <summary>
        /// Title used when the window should show none.
        /// </summary>
        protected const string EmptyTitle = "";
        private readonly ILogHandler _logHandler;
        /// <summary>
        /// Completed by Complete or Cancel; ShowAsync awaits it.
        /// </summary>
        private TaskCompletionSource<T> _resultSource;
        private WebformViewModel _webformViewModel;

        /// <summary>
        /// Opens the view and finishes when the result is set.
        /// </summary>
        public abstract Task<T> ShowAsync(TParam param);

        public abstract void Complete(TResultMessage resultMsg);

        public abstract void Cancel();

        /// <summary>
        /// Subclass writes its own log entry for the result.
        /// </summary>
        protected abstract void WriteResultLog(T result);
    }
}
