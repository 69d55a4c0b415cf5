using Formula.Core.Extensions;
using ZalvoMex.Core.Enums;
using System.Text.RegularExpressions;

namespace ZalvoMex.Services.WebService
{
    public static class PurpleWebValidator
    {
        /// <summary>
        /// Matches a path of the form /home/&lt;segment&gt;/lobby at the end of the path.
        /// </summary>
        private const string LobbyPathPattern = "(\\/home\\/(.*?)\\/(lobby$))";
        private static readonly Regex HomePathRegex;
    }
}
