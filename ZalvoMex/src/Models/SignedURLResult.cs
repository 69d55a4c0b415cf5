/*
 * A result that holds either a signed URL or an error, depending on which constructor built it.
 */
using Formula.Services.Platform.Services;

namespace ZalvoMex.Models {
    /// <summary>
    /// Signed URL, or an error code with a message when it fails.
    /// </summary>
    public class SignedUrlResult {
        private readonly bool _isSuccess;
        private readonly string _signedUrl;
        private readonly SignedUrlErrorCode _errorCode;
        private readonly string _errorMessage;

        public SignedUrlResult(string signedUrl) {
            _isSuccess = true;
            _signedUrl = signedUrl;
        }

        /// <summary>
        /// This path leaves _isSuccess and _signedUrl at their defaults, so IsSuccess reads false
        /// and SignedUrl reads null; only the URL constructor sets success.
        /// </summary>
        public SignedUrlResult(SignedUrlErrorCode errorCode, string errorMessage) {
            _errorCode = errorCode;
            _errorMessage = errorMessage;
        }

        public bool IsSuccess => _isSuccess;

        public string SignedUrl => _signedUrl;

        public string ErrorMessage => _errorMessage;
    }
}
