/*
 * Declares an awaitable sign-out and a reset that returns nothing.
 */
using System.Threading.Tasks;

namespace ZalvoMex.Services.SignIn
{
    public interface IAuthenticateService
    {
        Task SignOutAsync();
        void Reset();
    }
}
