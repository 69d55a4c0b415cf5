using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;

namespace Formula.Core.Extensions
{
    /// <summary>
    /// How the launcher reads an exception.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Whether the exception, or one it wraps, is a failure to reach the server.
        /// </summary>
        public static bool CheckNetworkError(this Exception exception)
        {
            for (var e = exception; e != null; e = e.InnerException)
            {
                if (e is WebException || e is SocketException || e is HttpRequestException || e is TimeoutException)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The type, message and stack of the exception and of those it wraps.
        /// </summary>
        public static string ToExceptionString(this Exception exception) => exception.ToString();
    }
}
