/*
 * Shows a policy notification's identification page in a fixed-size web form and turns the page's
 * result message into true or false. The base class waits for that result and closes the form.
 */
using System.Threading.Tasks;
using ZalvoMex.Messages;
using ZalvoMex.PolicyValidator;
using ZalvoMex.ViewModels;
using ZalvoMex.Properties;
using Formula.Services.Log.Handlers;
using Formula.Core.Extensions;
using ZalvoMex.Managers;

namespace ZalvoMex.Services.SignIn
{
    public class IdentificationWebViewController : WebViewControllerBase<bool, PolicyNotification, IdentificationResultMessage>
    {
        /// <summary>
        /// Page size passed to the base, which adds its title bar height to the height.
        /// </summary>
        private const int Width = 820;
        private const int Height = 750;

        public IdentificationWebViewController(ILogHandler logHandler, IWebformPresenter webformPresenter) : base(logHandler, webformPresenter)
        {
        }

        /// <summary>
        /// Opens the notification's page under its title.
        /// </summary>
        public override Task<bool> ShowAsync(PolicyNotification notification) => ShowWebformAsync(notification.Url, notification.Title, Width, Height);

        /// <summary>
        /// Only the message's success flag counts.
        /// </summary>
        public override void Complete(IdentificationResultMessage resultMsg) => SetResult(resultMsg.IsSuccess);

        /// <summary>
        /// Closing or cancelling the form counts as not identified.
        /// </summary>
        public override void Cancel() => SetResult(false);

        protected override void WriteResultLog(bool result) => LogHandler.Debug($"[IdentificationWebViewController] identified: {result}");
    }
}
