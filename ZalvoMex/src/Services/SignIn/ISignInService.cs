/*
 * Entry points for signing in: with a start token, with a saved user, or through the web page for
 * an account type, plus closing that page.
 */
using System.Threading.Tasks;
using Formula.Domain;
using ZalvoMex.Models;

namespace ZalvoMex.Services.SignIn
{
    public interface ISignInService
    {
        Task<SignInResult> SignInAsync(TokenSignInInfo tokenSignInInfo);

        Task<SignInResult> SignInAsync(UserInfo userInfo);

        Task<SignInResult> SignInAsync(AccountType accountType, bool isStaySignedIn);

        void CloseLogInWebView();
    }
}
