/*
 * Generic JSON envelope for SDK messages: a type string naming the message and a data object of
 * any class type.
 */
using Newtonsoft.Json;

namespace ZalvoMex.Services.Sdk
{
    /// <summary>
    /// Common envelope: a type string and the data payload.
    /// </summary>
    public class SdkCommonPayload<T> where T : class
    {
        #region Private fields
        private string _type;
        private T _data;
        #endregion

        /// <summary>
        /// The parameterless constructor lets the JSON deserializer create the object before it
        /// sets Type and Data.
        /// </summary>
        public SdkCommonPayload()
        {
        }

        public SdkCommonPayload(string type, T data)
        {
            _type = type;
            _data = data;
        }

        [JsonProperty("type")]
        public string Type { get => _type; set => _type = value; }

        [JsonProperty("data")]
        public T Data { get => _data; set => _data = value; }
    }
}
