/*
 * Holds a game process's id and its environment variables.
 */
using System.Collections.Generic;

namespace ZalvoMex.Models {
    public class GameProcessInfo {
        private readonly uint _processId;
        private readonly IDictionary<string, string> _environments;
    }
}
