/*
 * Answers the launcher's option switches from one maintenance-role check. The check is started
 * once and shared by every later call. Its task is created under a lock on first use, and each
 * caller then blocks until the task has a result.
 */
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using ZalvoMex.Common;
using ZalvoMex.Handlers;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using Formula.Core.Extensions;
using Formula.Domain;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Services
{
    /// <summary>
    /// RoleOptionProvider를 나타냅니다.
    /// </summary>
    public class RoleOptionProvider : IRoleOptionProvider
    {
        private readonly object _lock;

        private readonly MaintenanceRoleCheckHandler _maintenanceRoleCheckHandler;

        /// <summary>
        /// Once set, this task is never replaced, so the role is looked up at most once for the
        /// life of this object.
        /// </summary>
        private Task<bool> _nonSessionMaintenanceRolesTask;

        private CompanyCode _currentCompany;

        public RoleOptionProvider(MaintenanceRoleCheckHandler maintenanceRoleCheckHandler)
        {
            _lock = new object();
            _maintenanceRoleCheckHandler = maintenanceRoleCheckHandler;
        }

        /// <summary>
        /// A maintenance role turns off the mobile configuration, the self update and the module
        /// update, and allows a proxy.
        /// </summary>
        public bool GetNoMobileConfig() => HasNonSessionMaintenanceRole();

        public bool GetNoSelfUpdate() => HasNonSessionMaintenanceRole();

        public bool GetNoModuleUpdate() => HasNonSessionMaintenanceRole();

        public bool GetAllowProxy() => HasNonSessionMaintenanceRole();

        private bool HasNonSessionMaintenanceRole()
        {
            lock (_lock)
            {
                _nonSessionMaintenanceRolesTask = _nonSessionMaintenanceRolesTask ?? _maintenanceRoleCheckHandler.HasNonSessionMaintenanceRoleAsync();
            }

            // Blocks the calling thread until the check completes. The lock covers only the task's
            // creation, not this wait.
            return _nonSessionMaintenanceRolesTask.GetAwaiter().GetResult();
        }
    }
}
