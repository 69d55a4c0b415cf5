using Formula.Core.Handlers;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Login;
using Formula.Services.Platform.Dto.NcId;
using Formula.Services.Platform.Dto.NcId.Common;
using Formula.Services.Platform.Services;
using Formula.Services.Platform.Sts;
using Formula.Storage;
using JetBrains.Annotations;
using ZalvoMex.Common;
using ZalvoMex.Models;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Properties;
using ZalvoMex.Services.SignIn;
using System;
using Formula.Core.Extensions;
using Formula.Data.Game;
using Formula.Domain;
using Formula.Services.Platform.Communicator;
using Formula.Services.Platform.Contracts;
using Formula.Services.Platform.Data.Tables;
using Formula.Services.Platform.Sts.Data;
using ZalvoMex.Services.Login;

namespace ZalvoMex.Services
{
    /// <summary>
    /// NcClient를 나타냅니다.
    /// </summary>
    public class NcClient : IDisposable, INcClient
    {
        private readonly RoleService _roleService;

        /// <summary>
        /// Set on dispose so that work is not repeated afterwards.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Access token info kept for the store flow.
        /// </summary>
        private NcIdOAuthAccessTokenInfo _storeAccessTokenInfo;

        // ----------------
        // Field
        // ------------
        private readonly ApiGate _apiGate;

        private readonly CliGate _cliGate;

        private readonly ILogHandler _logHandler;

        private readonly IFileStorageService _fileStorageService;

        private readonly INcIdOAuthService _ncIdOAuthService;

        private readonly IGameCharacterDataService _gameCharacterDataService;

        private readonly ICloudUserService _cloudUserService;

        private readonly ITermsConsentService _termsConsentService;

        private readonly IAuthenticateService _authenticateService;

        private readonly Formula.Services.Platform.Services.IPurpleConsoleApiService _purpleConsoleApiService;

        private readonly ZalvoMex.PolicyValidator.IPolicyValidationService _policyValidationService;

        private readonly ZalvoMex.PolicyValidator.IBillingService _billingService;

        /// <summary>
        /// Backing delegates for the events; they are set to null on dispose so that subscribers
        /// are let go.
        /// </summary>
        private EventHandler<KickReason> _kicked;

        private EventHandler<MapPushMessageEventArgs> _mapPushMessageReceived;

        private EventHandler _signedOut;

        private EventHandler<LoginResult> _loginCompleted;

        private EventHandler<NotifyPlayEndedEventArgs> _playEnded;
    }
}
