using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;
using Formula.Services.Platform.Standalones;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace ZalvoMex.PolicyValidator
{
    /// <summary>
    /// 정책 검증 기본 클래스
    /// </summary>

    public abstract class PolicyValidatorBase : IPolicyValidator
    {
        #region Constructors

        /// <summary>
        /// 정책 검증 기본 클래스 생성자
        /// </summary>
        /// <param name="apiGate">api gate</param>
        /// <param name="gameInfo">정보</param>
        /// <param name="userInfo">사용자 정보</param>
        /// <param name="logHandler">log 핸들러</param>
        protected PolicyValidatorBase(ApiGate apiGate, GameInfo gameInfo, UserInfo userInfo, ILogHandler logHandler)
        {
            // Arguments are stored as given, with no null check.
            _apiGate = apiGate;
            _gameInfo = gameInfo;
            _userInfo = userInfo;
            _logHandler = logHandler;
        }

        #endregion Constructors

        #region Fields

        /// <summary>
        /// Not readonly, so the next validator can be attached after construction; null until then.
        /// </summary>
        private IPolicyValidator _nextValidator;

        private readonly ApiGate _apiGate;
        private readonly GameInfo _gameInfo;
        private readonly UserInfo _userInfo;
        private readonly ILogHandler _logHandler;
        /// <summary>
        /// Both hooks are null until assigned, so callers check before invoking them.
        /// </summary>
        private Func<bool> _loginUserValidation;
        private Func<Task> _modifyUserValidateNcContents;
        private readonly PolicyValidatorContext _context;

        #endregion Fields
        
        /// <summary>
        /// 정책 검증
        /// </summary>
        /// <returns>부족한 정책 반환</returns>
        protected abstract Task<DeficientPolicy> ProcessAsync();
    }
}
