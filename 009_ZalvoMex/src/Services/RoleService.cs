using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Role;
using Formula.Services.Platform.Dto.NcId;
using Formula.Services.Platform.Dto.NcId.Common;
using Formula.Services.Platform.Services;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Services.SignIn;
using Formula.Domain;

namespace ZalvoMex.Services
{
    /// <summary>
	/// RoleService를 나타냅니다
	/// </summary>
    public class RoleService
    {
        /// <summary>
        /// Gateway used for role API calls.
        /// </summary>
        private readonly ApiGate _apiGate;

        private readonly ILogHandler _logHandler;
    }
}
