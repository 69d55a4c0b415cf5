/*
 * A payload Newtonsoft.Json maps to token, message and isSuccess; when reading, a missing
 * isSuccess stays false and missing strings stay null.
 */
using Newtonsoft.Json;

namespace ZalvoMex.Services.Sdk
{
    public class ResponseStoreExchangeTokenPayload
    {
        #region Private fields
        private string _token;
        private string _message;
        private bool _isSuccess;
        #endregion

        [JsonProperty("token")]
        public string Token { get => _token; set => _token = value; }

        [JsonProperty("message")]
        public string Message { get => _message; set => _message = value; }

        [JsonProperty("isSuccess")]
        public bool IsSuccess { get => _isSuccess; set => _isSuccess = value; }
    }
}
