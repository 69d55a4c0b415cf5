/*
 * Holds one character's ids and names as change-notifying properties. Each setter raises a
 * property-changed notification through ReactiveUI only when the new value differs from the stored
 * one, so bound views refresh on real changes.
 */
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

        /// <summary>
        /// Setting an equal string again raises nothing, because strings compare by value.
        /// </summary>
        public string CharacterId { get => _characterId; set => this.RaiseAndSetIfChanged(ref _characterId, value); }

        public string CharacterName { get => _characterName; set => this.RaiseAndSetIfChanged(ref _characterName, value); }

        public string ClassId { get => _classId; set => this.RaiseAndSetIfChanged(ref _classId, value); }

        public string ServerId { get => _serverId; set => this.RaiseAndSetIfChanged(ref _serverId, value); }

        public string ServerName { get => _serverName; set => this.RaiseAndSetIfChanged(ref _serverName, value); }
    }
}
