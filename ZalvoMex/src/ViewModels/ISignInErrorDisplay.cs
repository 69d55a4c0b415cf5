/*
 * Describes a view model that shows a sign-in result's error, by default navigating back, and
 * clears the topmost message.
 */
using ZalvoMex.Services.SignIn;

namespace ZalvoMex.ViewModels
{
    public interface ISignInErrorDisplay
    {
        bool IsShownErrorMessage { get; }

        void ShowErrorMessage(SignInResult signInResult, bool needNavigateBack = true);

        void ClearTopErrorMessage();
    }
}
