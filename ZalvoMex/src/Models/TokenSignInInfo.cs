/*
 * Immutable sign in request holding an access token, a refresh token, the sign in, account and
 * market types, and an auto sign in flag. All values are fixed at construction, and only the
 * access token and the sign in and account types are exposed as properties.
 */
using Formula.Domain;

namespace ZalvoMex.Models {
    /// <summary>
    /// Sign in information built from access and refresh tokens.
    /// </summary>
    public class TokenSignInInfo : ISignInInfo {
        private readonly string _accessToken;
        private readonly string _refreshToken;
        private readonly SignInType _signInType;
        private readonly AccountType _accountType;
        private readonly AccountMarketType _accountMarketType;
        /// <summary>
        /// Marks a sign in made automatically.
        /// </summary>
        private readonly bool _isAutoSignIn;

        /// <summary>
        /// Values are stored without checks, so null tokens pass through unchanged.
        /// </summary>
        public TokenSignInInfo(string accessToken, string refreshToken, SignInType signInType, AccountType accountType, AccountMarketType accountMarketType, bool isAutoSignIn) {
            _accessToken = accessToken;
            _refreshToken = refreshToken;
            _signInType = signInType;
            _accountType = accountType;
            _accountMarketType = accountMarketType;
            _isAutoSignIn = isAutoSignIn;
        }

        public string AccessToken => _accessToken;

        public SignInType SignInType => _signInType;

        public AccountType AccountType => _accountType;
    }
}
