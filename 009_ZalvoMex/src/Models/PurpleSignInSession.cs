namespace ZalvoMex.Models {
    /// <summary>
    /// Sign in information made of the user and a fingerprint.
    /// </summary>
    public class PurpleSignInSession : ISignInInfo {
        private readonly UserInfo _userInfo;
        private readonly string _fingerPrint;
    }
}
