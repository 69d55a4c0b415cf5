using System.Threading.Tasks;
using ZalvoMex.Models;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Changes the signed-in account; the main shell hands it the account changes it hears.
    /// </summary>
    public interface IChangeAccountHandler
    {
        /// <summary>
        /// Signs the saved account in in place of the main user; without one, logs the main user out.
        /// </summary>
        Task ChangeAccountAsync(UserInfo userInfo);
    }
}
