namespace ZalvoMex.Messages
{
    /// <summary>
    /// What the sign-in page returned to purple://signin: the login token with the authn token of the
    /// web session, or the error code and whether the page asks to ignore it.
    /// </summary>
    public class SignInResultMessage : AuthResultMessageBase
    {
        private readonly string _loginToken;
        private readonly string _authnToken;
        private readonly bool _ignoreError;

        public SignInResultMessage(string loginToken, string authnToken, string errorCode, bool ignoreError)
        {
            _loginToken = loginToken;
            _authnToken = authnToken;
            _ignoreError = ignoreError;
            Error = errorCode;
        }

        public string LoginToken => _loginToken;

        public string AuthnToken => _authnToken;

        public bool IgnoreError => _ignoreError;
    }
}
