/*
 * Shared context that holds play status info behind a Lazy task. The task is created on first
 * access, and every later read gets that same task.
 */
using System;
using System.Threading.Tasks;
using Formula.Data.GameServices;
using Formula.Data.Policy;

namespace ZalvoMex.PolicyValidator
{
    /// <summary>
    /// 정책 처리 유효성 검사기 컨텍스트
    /// </summary>
    public sealed class PolicyValidatorContext
    {
        #region Fields

        private readonly Lazy<Task<PlayStatusInfo>> _lazyPlayStatusInfo;

        #endregion Fields
    }
}
