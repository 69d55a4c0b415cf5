using Formula.Services.Platform.Sts.Data;

namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Context of a failed platform call.
    /// </summary>
    public class ErrorResultContext
    {
        /// <summary>
        /// Error code of a session that has expired: the user must sign in again.
        /// </summary>
        public const string SessionExpiredCode = "session_expired";

        /// <summary>
        /// Error code of a session the server ended; <see cref="KickReason"/> tells why.
        /// </summary>
        public const string SessionKickedCode = "session_kicked";

        /// <summary>
        /// HTTP status of the answer; 0 when no answer came.
        /// </summary>
        public int StatusCode { get; set; }

        public string Code { get; set; }

        public string Message { get; set; }

        public KickReason? KickReason { get; set; }

        /// <summary>
        /// The path that was called.
        /// </summary>
        public string Path { get; set; }
    }
}
