using Microsoft.Win32;
using ZalvoMex.Messages;
using ZalvoMex.Properties;
using ZalvoMex.ViewModels;
using Formula.Core.Extensions;
using Formula.Domain;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Runs sign-up through its own web view controller.
    /// </summary>
    public class SignUpService : ISignUpService
    {
        private readonly ILogHandler _logHandler;
        private readonly SignUpWebViewController _signUpWebViewController;
    }
}
