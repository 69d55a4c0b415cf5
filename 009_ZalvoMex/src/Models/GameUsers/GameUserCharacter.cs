namespace ZalvoMex.Models.GameUsers
{
    using System;

    using ReactiveUI;

    /// <summary>
    /// One character of a game account; server and class are kept as ids plus display names.
    /// </summary>
    public class GameUserCharacter : ReactiveObject
    {
        private string _characterId;

        private string _characterName;

        private string _classId;

        private DateTime _lastPlayedAt;

        private string _serverId;

        private string _serverName;

        private bool _isSelected;
    }
}
