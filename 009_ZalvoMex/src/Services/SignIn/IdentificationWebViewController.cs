using ZalvoMex.Messages;
using ZalvoMex.PolicyValidator;
using ZalvoMex.ViewModels;
using ZalvoMex.Properties;
using Formula.Services.Log.Handlers;
using Formula.Core.Extensions;
using ZalvoMex.Managers;
using Formula.Services.Security;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Web view controller whose result is a bool, opened with a PolicyNotification.
    /// </summary>
    public class IdentificationWebViewController : WebViewControllerBase<bool, PolicyNotification, IdentificationResultMessage>
    {
        /// <summary>
        /// Fixed window size in pixels, larger than the base sign-in web view.
        /// </summary>
        private const int Width = 820;
        private const int Height = 750;
    }
}
