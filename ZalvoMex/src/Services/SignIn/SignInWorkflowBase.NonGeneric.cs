/*
 * Abstract non-generic sign-in workflow base. It keeps an ISignInProvider and an IUserInfoService
 * in readonly fields, which can only be assigned at construction.
 */
using System.Reactive.Linq;
using ZalvoMex.Services.Mapping;
using Formula.Domain.Auth;
using Formula.Infrastructure.ApplicationInsights;
using ZalvoMex.Services.Agent;
using ZalvoMex.ViewModels;
using ZalvoMex.HardcodeCall.Activators;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Services.Autologin;
using ZalvoMex.Services.ScreenLock;
using ZalvoMex.Services.Validation;

namespace ZalvoMex.Services.SignIn
{
    public abstract class SignInWorkflowBase
    {
        private readonly ISignInProvider _siginInProvider;
        private readonly IUserInfoService _userInfoService;
    }
}
