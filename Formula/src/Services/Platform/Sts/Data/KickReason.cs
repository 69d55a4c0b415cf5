namespace Formula.Services.Platform.Sts.Data
{
    /// <summary>
    /// Why the session was signed out by the server.
    /// </summary>
    public enum KickReason
    {
        /// <summary>
        /// The account signed in somewhere else.
        /// </summary>
        DuplicateSignIn,
        Blocked,
        Admin
    }
}
