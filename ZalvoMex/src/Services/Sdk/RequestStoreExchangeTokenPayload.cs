/*
 * A payload with one field, named clientId when Newtonsoft.Json writes or reads it.
 */
using Newtonsoft.Json;

namespace ZalvoMex.Services.Sdk
{
    public class RequestStoreExchangeTokenPayload
    {
        #region Private fields
        private string _clientId;
        #endregion

        [JsonProperty("clientId")]
        public string ClientId { get => _clientId; set => _clientId = value; }
    }
}
