using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.ViewModels.Bases;
using Formula.Core.Extensions;
using Formula.Domain;
using Formula.Services.Log.Data.Command;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Sign-in step using a saved session; every filter in the array is applied.
    /// </summary>
    public class SessionSignInStep : SignInStepBase
    {
        private readonly IMainUserInfoService _mainUserInfoService;
        private readonly ISignInFilter[] _signInFilters;
    }
}
