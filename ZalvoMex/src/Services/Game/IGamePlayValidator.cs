/*
 * Contract of role checks on the signed-in main user: test roles, maintenance roles, and whether
 * files may skip their hash check.
 */
using Formula.Data.Models;
using Formula.Updaters.Data;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Game
{
    public interface IGamePlayValidator
    {
        Task<bool> GetIsValidFilesAsync(CompanyServiceInfo companyServiceInfo, MyRoles[] validFilesRoles);
        Task<bool> HasGameMaintenanceRolesAsync(Formula.Data.Game.GameInfo gameInfo);
        Task<bool> HasTestRoleAsync(string appId, params MyRoles[] roles);
    }
}
