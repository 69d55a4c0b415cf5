using System.Threading.Tasks;
using Formula.Core.Handlers;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.Login;

namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Gate to the platform for the client.
    /// </summary>
    public class CliGate : PlatformGateBase
    {
        private const string SignIn = "/cli/v1/login";
        private const string SignOut = "/cli/v1/logout";
        private const string Session = "/cli/v1/session";
        private const string Token = "/cli/v1/token";

        /// <param name="baseUri">Host of the CLI gate.</param>
        public CliGate(string baseUri, ICorePropertyHandler corePropertyHandler = null) : base(baseUri, corePropertyHandler)
        {
        }

        /// <summary>
        /// Signs in with a token the platform issued; the provider code tells which sign-in made it.
        /// </summary>
        public Task<LoginResult> SignInAsync(string token, string providerCode = "np") =>
            SignInAsync(SignIn, new { token, providerCode });

        public Task SignOutAsync() => SignOutAsync(SignOut);

        /// <summary>
        /// The session poll: an expired or kicked session answers with its error, which raises the gate's event.
        /// </summary>
        public Task<LoginResult> CheckSessionAsync() => GetAsync<LoginResult>(Session);

        /// <summary>
        /// A one-time sign-in token of the signed-in user, for a sign-in to the other gate.
        /// </summary>
        public async Task<string> GetTokenAsync() => (await PostAsync<ValueResult<string>>(Token).ConfigureAwait(false)).Value;
    }
}
