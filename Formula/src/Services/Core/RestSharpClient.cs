using System.Threading.Tasks;
using RestSharp;

namespace Formula.Services.Core
{
    /// <summary>
    /// Sends requests to one base address.
    /// </summary>
    public class RestSharpClient
    {
        private readonly RestClient _client;

        public RestSharpClient(string baseUrl)
        {
            _client = new RestClient(baseUrl);
        }

        /// <summary>
        /// A transport failure does not throw: it comes back in the response's ErrorException.
        /// </summary>
        public Task<IRestResponse> ExecuteAsync(IRestRequest request) => _client.ExecuteAsync(request);
    }
}
