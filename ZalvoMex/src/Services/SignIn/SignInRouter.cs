/*
 * Runs the automatic sign-in steps in the order the caller lists them and stops at the first that
 * succeeds. Steps are created lazily, so only those actually reached are built.
 */
using System.Threading.Tasks;
using System;
using Formula.Domain;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.SignIn
{
    public class SignInRouter
    {
        private readonly Lazy<SessionSignInStep> _sessionSignInStep;
        private readonly Lazy<TokenSignInStep> _tokenSignInStep;
        private readonly Lazy<RestartSignInStep> _restartSignInStep;

        public SignInRouter(Lazy<SessionSignInStep> sessionSignInStep, Lazy<TokenSignInStep> tokenSignInStep, Lazy<RestartSignInStep> restartSignInStep)
        {
            _sessionSignInStep = sessionSignInStep;
            _tokenSignInStep = tokenSignInStep;
            _restartSignInStep = restartSignInStep;
        }

        /// <summary>
        /// Runs the steps in the order given until one signs in; the result is the last step's.
        /// </summary>
        public async Task<SignInResult> SignInAsync(params AutoSignInStepType[] stepTypes)
        {
            // Stays null when no step types are given, so a caller passing none gets null back.
            SignInResult result = null;
            foreach (var stepType in stepTypes)
            {
                ISignInStep step;
                switch (stepType)
                {
                    case AutoSignInStepType.Session:
                        step = _sessionSignInStep.Value;
                        break;
                    case AutoSignInStepType.Restart:
                        step = _restartSignInStep.Value;
                        break;
                    // Token, and any type not listed above, fall through to the token step.
                    default:
                        step = _tokenSignInStep.Value;
                        break;
                }

                // Example: for Session then Token, if the session step fails and the token step
                // succeeds, the token result is returned; if both fail, the token step's failure
                // is returned.
                result = await step.ExecuteAsync().ConfigureAwait(false);
                if (result.IsSuccess)
                    break;
            }

            return result;
        }
    }
}
