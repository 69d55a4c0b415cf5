using System.Threading.Tasks;
using Formula.Domain;

namespace ZalvoMex.Services.SignIn
{
    /// <summary>
    /// The web sign-in page as the sign-in services reach it: it opens for an account type and
    /// ends with the page's result; Cancel closes it.
    /// </summary>
    public interface ISignInWebViewController
    {
        Task<LoginWebSignInResult> ShowAsync(AccountType accountType);

        void Cancel();
    }
}
