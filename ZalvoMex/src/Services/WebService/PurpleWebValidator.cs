/*
 * Reads a game code out of a lobby address.
 */
using System;
using Formula.Core.Extensions;
using ZalvoMex.Core.Enums;
using System.Text.RegularExpressions;

namespace ZalvoMex.Services.WebService
{
    public static class PurpleWebValidator
    {
        /// <summary>
        /// Matches /home/&lt;code&gt;/lobby at the end of the path, with the code in group 2.
        /// Example: "/home/ab/lobby" gives "ab"; "/home/ab/lobby/x" does not match.
        /// </summary>
        private const string LobbyPathPattern = "(\\/home\\/(.*?)\\/(lobby$))";
        private static readonly Regex HomePathRegex;

        static PurpleWebValidator()
        {
            // IgnoreCase lets "/HOME/ab/LOBBY" match as well.
            HomePathRegex = new Regex(LobbyPathPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The game code of a game's lobby address (/home/&lt;code&gt;/lobby).
        /// </summary>
        public static bool TryGetLobbyGameCode(string uri, out string gameCode)
        {
            // Only the path of an absolute URI is matched, so a query or fragment is ignored and a
            // relative or invalid string never matches.
            var match = Uri.TryCreate(uri, UriKind.Absolute, out var address) ? HomePathRegex.Match(address.AbsolutePath) : Match.Empty;
            gameCode = match.Success ? match.Groups[2].Value : null;
            return match.Success;
        }
    }
}
