/*
 * Abstract base for controllers that show a web form and produce a result of type T from a
 * parameter of type TParam. It keeps a logger and an insights tracker given at construction, plus
 * a TaskCompletionSource for the result and the WebformViewModel in use. Subclasses supply
 * showing, completing, cancelling and result logging.
 */
using System.Windows;
using System.Windows.Threading;
using Formula.Infrastructure.ApplicationInsights;
using Formula.View.Core;
using ZalvoMex.Messages;
using ZalvoMex.ViewModels;
using Splat;
using System.Threading.Tasks;
using ZalvoMex.Services.Agent;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// webform viewmodel을 사용하는 컨트롤러들이 상속받는 컨트롤러
    /// </summary>
    /// <typeparam name="T">웹뷰 컨트롤러 결과 타입</typeparam>
    /// <typeparam name="TParam">url정보등 다양한 파라미터를 전달할때 사용합니다.</typeparam>
    public abstract class WebViewControllerBase<T, TParam>
    {
        /// <summary>
        /// A fixed width of 600 and height of 800, protected so that every subclass sizes its web
        /// view the same way.
        /// </summary>
        protected const int WebViewWidth = 600;
        protected const int WebViewHeight = 800;
        private readonly ILogger _logger;
        private readonly IAppInsights _appInsights;
        private TaskCompletionSource<T> _taskCompletionSource;
        private WebformViewModel _webformViewModel;

        /// <summary>
        /// Protected, so the base can only be built through a subclass constructor that passes both
        /// dependencies.
        /// </summary>
        protected WebViewControllerBase(ILogger logger, IAppInsights appInsights)
        {
            _logger = logger;
            _appInsights = appInsights;
        }

        public abstract Task<T> ShowAsync(TParam param);

        public abstract void Complete(IAuthResultMessage resultMsg);

        public abstract void Cancel();

        protected abstract void WriteResultLog(T result);
    }
}
