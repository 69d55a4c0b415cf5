/*
 * Holds the services that identification works with: game and game-user contexts, the
 * identification web view, browser opening, policy notifications, single sign-on, web contents,
 * game info, navigation and dialogs.
 */
namespace ZalvoMex.PolicyValidator
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    using Formula.Data.Game;
    using Formula.Services.Log.Logging;
    using Formula.Services.Log.Handlers;
    using Formula.Services.Platform.Data.MobileWeb.Response;
    using Formula.View.Core;

    using ZalvoMex.Handlers;
    using ZalvoMex.Managers;
    using ZalvoMex.Models.GameUsers;
    using ZalvoMex.Services;
    using ZalvoMex.Services.Dialog;
    using ZalvoMex.Services.Game;
    using ZalvoMex.Services.SignIn;
    using ZalvoMex.Services.WebService;

    public class IdentificationService : IIdentificationService
    {
        /// <summary>
        /// Holds the same value as PcPackageGameTermsConsentValidator's constant of this name.
        /// </summary>
        private const string PcPackageGameTermsAppGroupCode = "pps";

        private readonly IGameContext _gameContext;

        private readonly IGameUserContext _gameUserContext;

        private readonly IdentificationWebViewController _identificationWebViewController;

        private readonly ILogHandler _logHandler;

        private readonly IOpenBrowserHandler _openBrowserHandler;

        private readonly IPolicyNotificationFactory _policyNotificationFactory;

        private readonly SingleSignOnService _singleSignOnService;

        private readonly IList<string> _unplayTimeGameIds;

        private readonly IWebContentsController _webContentsController;

        private readonly IGameInfoManager _gameInfoManager;

        private readonly INavigateService _navigateService;

        private readonly IDialogMessageService _dialogMessageService;
    }
}
