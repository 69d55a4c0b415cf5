namespace ZalvoMex.Models {
    /// <summary>
    /// Sign in information made of the user and a fingerprint.
    /// </summary>
    public class PurpleSignInSession : ISignInInfo {
        private readonly UserInfo _userInfo;
        private readonly string _fingerPrint;

        /// <param name="fingerPrint">The sync token of the session the user had when it was saved.</param>
        public PurpleSignInSession(UserInfo userInfo, string fingerPrint) {
            _userInfo = userInfo;
            _fingerPrint = fingerPrint;
        }

        public UserInfo UserInfo => _userInfo;

        public string FingerPrint => _fingerPrint;
    }
}
