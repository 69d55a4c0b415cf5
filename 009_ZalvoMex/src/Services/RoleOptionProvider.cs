using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Account;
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
        /// Shared role check task, created once under _lock and reused until reset.
        /// </summary>
        private Task<bool> _nonSessionMaintenanceRolesTask;

        /// <summary>
        /// The company code the cached roles belong to.
        /// </summary>
        private CompanyCode _currentCompany;
    }
}
