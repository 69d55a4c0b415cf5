using Formula.Domain;
using Formula.Storage.Data.AppSetting;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using ZalvoMex.Utils;
using ZalvoMex.ViewModels.Bases;
using Formula.Core.Extensions;
using Formula.Services.Log.Data.Command;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Services;
using Formula.View.Core;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// Sign-in service for the main account; it adds its own validator and user-info service to the
    /// base flow.
    /// </summary>
    public class MainSignInService : SignInServiceBase
    {
        private readonly MainSignInValidator _mainSignInValidator;
        private readonly IMainUserInfoService _mainUserInfoService;
        private readonly INcClientFactory _ncClientFactory;
    }
}
