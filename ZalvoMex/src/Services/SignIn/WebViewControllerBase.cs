using System.Security.Policy;
using CefSharp;
using CefSharp.Wpf;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using ZalvoMex.Core.Enums;
using ZalvoMex.Properties;
using ZalvoMex.ViewModels;
using System;
using System.Threading;
using System.Threading.Tasks;
using Formula.View.Core;
using Splat;
using System.Windows.Interop;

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
        /// The window of the web form, which the view side makes.
        /// </summary>
        private readonly IWebformPresenter _webformPresenter;
        /// <summary>
        /// Completed by Complete or Cancel; ShowAsync awaits it.
        /// </summary>
        private TaskCompletionSource<T> _resultSource;
        /// <summary>
        /// The open web form; disposing it closes the window.
        /// </summary>
        private IDisposable _webform;

        protected WebViewControllerBase(ILogHandler logHandler, IWebformPresenter webformPresenter)
        {
            _logHandler = logHandler;
            _webformPresenter = webformPresenter;
        }

        protected ILogHandler LogHandler => _logHandler;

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

        /// <summary>
        /// Opens the web form on the address, the title bar above the page, and waits for its
        /// result; the user closing the window cancels.
        /// </summary>
        protected async Task<T> ShowWebformAsync(string address, string title, int width = WebViewWidth, int height = WebViewHeight)
        {
            var resultSource = _resultSource = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            var webform = _webformPresenter.Show(address, title, width, height + WebViewTitleBarHeight, Cancel);
            if (resultSource.Task.IsCompleted)
                webform.Dispose();
            else
                _webform = webform;

            var result = await resultSource.Task.ConfigureAwait(false);
            WriteResultLog(result);
            return result;
        }

        /// <summary>
        /// Ends the open web form with the result; without one open, nothing happens.
        /// </summary>
        protected void SetResult(T result)
        {
            var resultSource = Interlocked.Exchange(ref _resultSource, null);
            if (resultSource == null)
                return;

            Interlocked.Exchange(ref _webform, null)?.Dispose();
            resultSource.SetResult(result);
        }
    }
}
