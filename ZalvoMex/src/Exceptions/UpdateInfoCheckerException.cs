/*
 * An exception holding the URL, error code and response of a failed check.
 */
using System;

namespace ZalvoMex.Exceptions
{
    public class UpdateInfoCheckerException : Exception
    {
        private readonly string _url;

        private readonly string _errorCode;

        private readonly string _response;
    }
}
