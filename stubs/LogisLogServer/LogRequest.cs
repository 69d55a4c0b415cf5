// Stands in for the Logis log server: one request it received.
using System.Collections.Specialized;

namespace LogisLogServer
{
    /// <summary>
    /// A received request: method, path, headers, the body as sent, and whether it was answered with the error.
    /// </summary>
    public sealed class LogRequest
    {
        public LogRequest(string method, string path, NameValueCollection headers, string body, bool failed)
        {
            Method = method;
            Path = path;
            Headers = new NameValueCollection(headers);
            Body = body;
            Failed = failed;
        }

        public string Method { get; }
        public string Path { get; }
        public NameValueCollection Headers { get; }
        public string Body { get; }
        public bool Failed { get; }
    }
}
