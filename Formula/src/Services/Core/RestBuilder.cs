using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp;

namespace Formula.Services.Core
{
    /// <summary>
    /// Builds a RestSharp request step by step; a body is sent as camel-cased JSON.
    /// </summary>
    public class RestBuilder
    {
        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        private readonly IRestRequest _request;
        private readonly string _contentType;

        /// <param name="resource">Path below the client's base address.</param>
        /// <param name="contentType">Content type of the body.</param>
        public RestBuilder(string resource, Method method = Method.GET, string contentType = "application/json")
        {
            _request = new RestRequest(resource, method);
            _contentType = contentType;
        }

        public RestBuilder Header(string name, string value)
        {
            _request.AddHeader(name, value);
            return this;
        }

        public RestBuilder Body(object body)
        {
            _request.AddParameter(_contentType, JsonConvert.SerializeObject(body, _settings), ParameterType.RequestBody);
            return this;
        }

        public IRestRequest Build() => _request;
    }
}
