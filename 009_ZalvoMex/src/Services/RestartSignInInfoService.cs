using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using JetBrains.Annotations;
using Newtonsoft.Json;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Models;

namespace ZalvoMex.Services
{
    public class RestartSignInInfoService : IRestartSignInInfoService
    {
        /// <summary>
        /// Storage key under which the sign-in session is kept across a restart.
        /// </summary>
        private const string Key = "PurpleSignInSession";

        private readonly ILogHandler _logHandler;

        private readonly UserInfoRepository _userInfoRepository;
    }
}
