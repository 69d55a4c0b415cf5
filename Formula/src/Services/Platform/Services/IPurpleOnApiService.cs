using System.Threading.Tasks;
using Formula.Agents.PurpleOn.Models;
namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Purple On API.
    /// </summary>
    public interface IPurpleOnApiService
    {
        /// <summary>
        /// Keeps the signed-in user's game accounts on the server for Purple On.
        /// </summary>
        Task SyncAccountsAsync(MultiAccountsResult accounts);
    }
}
