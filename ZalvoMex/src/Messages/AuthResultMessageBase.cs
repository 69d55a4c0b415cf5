/*
 * An authentication result that counts as successful while Error is null or empty; setting any
 * text marks it as failed.
 */
using Formula.Domain;
using ZalvoMex.Services;

namespace ZalvoMex.Messages
{
    public class AuthResultMessageBase : IAuthResultMessage
    {
        private readonly string _code = null;
        private string _error = null;

        /// <inheritdoc />
        public bool IsSuccess => string.IsNullOrEmpty(_error);

        /// <inheritdoc />
        public string Error { get => _error; set => _error = value; }
    }
}
