using System.Threading.Tasks;
using Formula.Domain;
using ZalvoMex.Services.SignIn;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// The sign-in shell: shown when no saved session signed in; its sign-in opens the web
    /// sign-in page.
    /// </summary>
    public class SignInShellViewModel : PurpleShellViewModelBase
    {
        private readonly MainSignInService _mainSignInService;

        public SignInShellViewModel(MainSignInService mainSignInService)
        {
            _mainSignInService = mainSignInService;
        }

        /// <summary>
        /// Signs in on the web sign-in page and stays signed in.
        /// </summary>
        public async Task<bool> SignInAsync() => (await _mainSignInService.SignInAsync(default(AccountType), true)).IsSuccess;
    }
}
