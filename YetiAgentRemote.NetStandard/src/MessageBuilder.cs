/*
 * Wraps an id and a payload in a RemoteMessage and serializes it to JSON text. The camelCase
 * resolver shapes property names inside the payload, since the envelope's own names are fixed by
 * attributes.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace YetiAgentRemote.NetStandard
{
    public static class MessageBuilder
    {
        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings()
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        public static string BuildMessage(int id, object data)
        {
            return JsonConvert.SerializeObject(new RemoteMessage()
            {
                Id = id,
                Data = data
            }, _settings);
        }
    }
}
