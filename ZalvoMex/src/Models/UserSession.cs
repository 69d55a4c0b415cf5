/*
 * Holds a session's sync token, nickname and creation time as passed to the constructor; only the
 * sync token is exposed.
 */
using System;

namespace ZalvoMex.Models {
    /// <summary>
    /// Sync token with nickname and creation time.
    /// </summary>
    public class UserSession {
        private string _syncToken;
        private string _nickname;
        private DateTime _createTime;

        public UserSession(string syncToken, string nickname, DateTime createTime) {
            _syncToken = syncToken;
            _nickname = nickname;
            _createTime = createTime;
        }

        public string SyncToken => _syncToken;
    }
}
