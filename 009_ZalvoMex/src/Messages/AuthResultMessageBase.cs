using Formula.Core.Logging;
using Formula.Domain;
using ZalvoMex.Helpers;
using ZalvoMex.Services;
using Microsoft.WindowsAPICodePack.Shell;

namespace ZalvoMex.Messages
{
    public class AuthResultMessageBase : IAuthResultMessage
    {
        private readonly string _code = null;
        /// <summary>
        /// Writable, so handlers can set the error after construction.
        /// </summary>
        private string _error = null;
    }
}
