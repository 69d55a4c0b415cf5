using Newtonsoft.Json;
using RestSharp;

namespace Formula.Services.Core.Extensions
{
    /// <summary>
    /// Extensions of RestSharp's responses.
    /// </summary>
    public static class RestResponseExtensions
    {
        /// <summary>
        /// Reads the response body as JSON into <typeparamref name="T"/>; an empty body gives the default.
        /// </summary>
        public static T Deserialize<T>(this IRestResponse response)
        {
            return string.IsNullOrEmpty(response?.Content) ? default : JsonConvert.DeserializeObject<T>(response.Content);
        }
    }
}
