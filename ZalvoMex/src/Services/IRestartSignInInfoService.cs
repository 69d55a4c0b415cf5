/*
 * Saves a sign-in session with a success flag, and reads it back or deletes it.
 */
using ZalvoMex.Models;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    public interface IRestartSignInInfoService
    {
        Task<bool> SaveAsync();

        Task DeleteAsync();

        Task<PurpleSignInSession> GetAsync();
    }
}
