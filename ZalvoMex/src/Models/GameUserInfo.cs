/*
 * Holds a game character's id, name, server and last play time.
 */
using System;

namespace ZalvoMex.Models {
    public class GameUserInfo {
        private string _characterId;
        private string _characterName;
        private string _serverId;
        private DateTime _lastPlayedDate;
    }
}
