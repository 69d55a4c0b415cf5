namespace ZalvoMex.Messages
{
    /// <summary>
    /// What the sign-in page returned to purple://signin: the login token, or the error code and
    /// whether the page asks to ignore it.
    /// </summary>
    public class SignInResultMessage : AuthResultMessageBase
    {
        private readonly string _loginToken;
        private readonly bool _ignoreError;

        public SignInResultMessage(string loginToken, string errorCode, bool ignoreError)
        {
            _loginToken = loginToken;
            _ignoreError = ignoreError;
            Error = errorCode;
        }

        public string LoginToken => _loginToken;

        public bool IgnoreError => _ignoreError;
    }
}
