/*
 * Sign-in step implementing ISignInStep. It keeps four readonly dependencies: the main sign-in
 * service, the PurpleOn service, a logger and the navigation service. All are set once and cannot
 * be reassigned after construction.
 */
using System.Reactive;
using System.Reactive.Linq;
using ZalvoMex.Services.Mapping;
using Formula.Domain.Auth;
using Formula.Infrastructure.ApplicationInsights;
using Formula.View.Core;
using ZalvoMex.Services.Agent;
using ZalvoMex.ViewModels;
using ZalvoMex.Constants.Strings;
using ZalvoMex.HardcodeCall.Activators;
using ZalvoMex.Messages;
using ZalvoMex.Services.Tracking;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.ViewModels.OverlayHost;
using Splat;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Services.ScreenPermission;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// main signin service가 실행하는 로그인 스탭추가
    /// </summary>
    public class SignInStep : ISignInStep
    {
        private readonly MainSignInService _mainSignInService;
        private readonly IPurpleOnService _purpleOnService;
        private readonly ILogger _logger;
        private readonly INavigateService _navigateService;
    }
}
