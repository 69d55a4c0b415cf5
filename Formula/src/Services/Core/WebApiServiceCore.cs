using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;

namespace Formula.Services.Core
{
    /// <summary>
    /// Base of the services that call a web API through one RestSharp client. Bodies are written with
    /// Newtonsoft.Json, so [JsonProperty] names and order hold.
    /// </summary>
    public abstract class WebApiServiceCore : IDisposable
    {
        private readonly RestClient _restClient;

        /// <param name="baseUri">Base of relative resources; a URI that is not absolute leaves the client without a base.</param>
        /// <param name="timeout">Milliseconds; -1 waits without limit, 0 keeps the default.</param>
        protected WebApiServiceCore(string baseUri, int timeout)
        {
            _restClient = Uri.TryCreate(baseUri, UriKind.Absolute, out var uri) ? new RestClient(uri) : new RestClient();
            _restClient.Timeout = timeout;
        }

        /// <summary>
        /// Posts <paramref name="body"/> as JSON. Transport failures come back in the response status and are not thrown.
        /// </summary>
        protected async Task<RestResponse> PostAsync(string path, object body)
        {
            var restRequest = CreateRestRequest(Method.POST
                                              , path
                                              , request => request.AddParameter("application/json", JsonConvert.SerializeObject(body), ParameterType.RequestBody));

            return (RestResponse)await _restClient.ExecuteAsync(restRequest).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets <paramref name="path"/>; <paramref name="requestConfig"/> may add headers or a timeout. Transport failures come back in the response status.
        /// </summary>
        protected async Task<RestResponse> GetAsync(string path, Action<RestRequest> requestConfig = null)
        {
            return (RestResponse)await _restClient.ExecuteAsync(CreateRestRequest(Method.GET, path, requestConfig)).ConfigureAwait(false);
        }

        /// <summary>
        /// Builds each request; derived services override it to add their headers.
        /// </summary>
        protected virtual RestRequest CreateRestRequest(Method method
                                                      , string resource
                                                      , Action<RestRequest> requestConfig = null)
        {
            var restRequest = new RestRequest(resource, method);
            requestConfig?.Invoke(restRequest);
            return restRequest;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The client holds nothing to release; derived services release their own resources here.
        /// </summary>
        protected virtual void Dispose(bool disposable)
        {
        }
    }
}
