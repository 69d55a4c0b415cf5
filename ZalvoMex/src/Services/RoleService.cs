using System;
using System.Linq;
using System.Threading.Tasks;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Dto.NcId;
using Formula.Services.Platform.Exceptions;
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

        public RoleService(ApiGate apiGate, ILogHandler logHandler)
        {
            _apiGate = apiGate;
            _logHandler = logHandler;
        }

        /// <summary>
        /// Whether the user holds one of the roles for the app; without an app, among the roles outside any app.
        /// A role that can't be read is not held.
        /// </summary>
        public async Task<bool> HasRoleAsync(string appId, params MyRoles[] roles)
        {
            try
            {
                var result = await _apiGate.GetRolesAsync(appId);
                return result.Roles?.Any(x => roles.Any(role => string.Equals(role.ToString(), x, StringComparison.OrdinalIgnoreCase))) ?? false;
            }
            catch (GateException e)
            {
                _logHandler.WriteError($"[{nameof(RoleService)}] {e.Message}");
                return false;
            }
        }
    }
}
