/*
 * Pairs a deficient policy with an optional message. Of the shown validators, only
 * CommonBanValidator sets the message, from a caught platform error; the rest pass null.
 */
namespace ZalvoMex.PolicyValidator
{
    public class PolicyValidationResult
    {
        private readonly DeficientPolicy _deficientPolicy;

        private readonly string _message;

        public PolicyValidationResult(DeficientPolicy deficientPolicy, string message)
        {
            _deficientPolicy = deficientPolicy;
            _message = message;
        }

        public DeficientPolicy DeficientPolicy => _deficientPolicy;

        public string Message => _message;
    }
}
