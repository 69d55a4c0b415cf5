using System;
using System.Linq;
using System.Threading.Tasks;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Asks the platform, without a session, whether the launcher's user holds a maintenance role
    /// (Admin, GM, GA).
    /// </summary>
    public class MaintenanceRoleCheckHandler
    {
        private static readonly string[] _maintenanceRoles = { nameof(MyRoles.Admin), nameof(MyRoles.GM), nameof(MyRoles.GA) };

        private readonly IFreeApiService _freeApiService;

        private readonly ILogHandler _logHandler;

        public MaintenanceRoleCheckHandler(IFreeApiService freeApiService, ILogHandler logHandler)
        {
            _freeApiService = freeApiService;
            _logHandler = logHandler;
        }

        /// <summary>
        /// The roles outside any app; a lookup that fails grants none.
        /// </summary>
        public async Task<bool> HasNonSessionMaintenanceRoleAsync()
        {
            try
            {
                var result = await _freeApiService.GetRolesAsync(null).ConfigureAwait(false);
                return result?.Roles?.Any(_maintenanceRoles.Contains) == true;
            }
            catch (Exception e)
            {
                _logHandler.WriteError($"[{nameof(MaintenanceRoleCheckHandler)}] {e.Message}");
                return false;
            }
        }
    }
}
