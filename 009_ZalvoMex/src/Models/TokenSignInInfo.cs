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
    }
}
