namespace ZalvoMex.Models {
    /// <summary>
    /// What a sign-in workflow consumes: a user, a session or a token pair.
    /// </summary>
    public interface ISignInInfo {
    }
}
