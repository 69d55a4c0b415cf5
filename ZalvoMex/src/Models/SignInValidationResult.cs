/*
 * Holds a verify token from sign-in validation, set once by the constructor.
 */
namespace ZalvoMex.Models {
    public class SignInValidationResult {
        private readonly string _verifyToken;

        public SignInValidationResult(string verifyToken) {
            _verifyToken = verifyToken;
        }
    }
}
