namespace Formula.Services.Platform.Data.Login
{
    /// <summary>
    /// Result of a sign-in to the platform.
    /// </summary>
    public class LoginResult
    {
        public string UserId { get; set; }

        /// <summary>
        /// Sent back with each call of the gate while the session lasts.
        /// </summary>
        public string SessionToken { get; set; }

        /// <summary>
        /// Signs the user in again later without a token (the saved user session).
        /// </summary>
        public string SyncToken { get; set; }

        public string Nickname { get; set; }

        public string Country { get; set; }

        public int Age { get; set; }
    }
}
