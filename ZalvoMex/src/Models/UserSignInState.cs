namespace ZalvoMex.Models {
    /// <summary>
    /// Sign in state.
    /// </summary>
    public enum UserSignInState {
        /// <summary>
        /// 로그인 상태
        /// </summary>
        SignIn,
        /// <summary>
        /// 로그아웃 상태
        /// </summary>
        SignOut
    }
}
