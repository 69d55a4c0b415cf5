/*
 * Holds the state of one user's game on one build as a ReactiveUI object, so views and observers
 * bound to it see each change. The user id and build id are fixed at construction and together
 * identify the object. Every other shown property is a settable value that raises a
 * property-changed notification through RaiseAndSetIfChanged. GameUserProvider creates these
 * objects and finds them again by that pair, then sets the signed-in user and game id and passes
 * stored character data to a handler.
 */
namespace ZalvoMex.Models.GameUsers
{
    using System;
    using System.Runtime.CompilerServices;

    using DynamicData;

    using Formula.Data.Game;
    using Formula.Data.GameServices;
    using Formula.Services.Platform.Services;

    using ZalvoMex.Services;
    using ZalvoMex.Services.SignIn;

    using ReactiveUI;

    public class GameUser : ReactiveObject
    {
        private readonly object _lock = new object();

        private CloudSyncDisplayStatus _cloudSyncDisplayStatus;

        private PolicyValidator.DeficientPolicy _deficientPolicy;

        private string _displayServiceStatus;

        private DateTime _executedAt;

        private string _gameId;

        private GameUserCharacter _gameUserCharacter;

        private bool _hasDeficientPolicy;

        private bool _isRunningProcess;

        private bool _isStreaming;

        private GameServiceStatus _serviceStatus;

        private readonly BuildId _buildId;

        private GamePlayingStatus _playingStatus;

        private IPurpleUser _purpleUser;

        private GameServiceStatus _serviceStatusWithPolicy;

        private readonly DateTime _createdAt = DateTime.Now;

        private int? _processId;

        private bool _isSelected;

        private string _displayName;

        private readonly string _userId;

        /// <summary>
        /// Only the identity pair is set here, and the other properties keep their defaults (null,
        /// false, zero) until a caller assigns them. GameUserProvider returns the first object
        /// whose UserId and BuildId both match, so a second object with the same pair is never
        /// found by it.
        /// </summary>
        public GameUser(BuildId buildId, string userId)
        {
            _buildId = buildId;
            _userId = userId;
        }

        public string UserId => _userId;

        public BuildId BuildId => _buildId;

        public bool IsRunningProcess
        {
            get => _isRunningProcess;
            // RaiseAndSetIfChanged compares with the default equality comparer and raises
            // PropertyChanged only when the value differs, so assigning the same value again
            // notifies no one. Each setter below works the same way.
            set => this.RaiseAndSetIfChanged(ref _isRunningProcess, value);
        }

        public GameServiceStatus ServiceStatus
        {
            get => _serviceStatus;
            set => this.RaiseAndSetIfChanged(ref _serviceStatus, value);
        }

        public bool IsStreaming
        {
            get => _isStreaming;
            set => this.RaiseAndSetIfChanged(ref _isStreaming, value);
        }

        public GameUserCharacter GameUserCharacter
        {
            get => _gameUserCharacter;
            set => this.RaiseAndSetIfChanged(ref _gameUserCharacter, value);
        }

        public string GameId
        {
            get => _gameId;
            set => this.RaiseAndSetIfChanged(ref _gameId, value);
        }

        public GamePlayingStatus PlayingStatus
        {
            get => _playingStatus;
            set => this.RaiseAndSetIfChanged(ref _playingStatus, value);
        }

        public IPurpleUser PurpleUser
        {
            get => _purpleUser;
            set => this.RaiseAndSetIfChanged(ref _purpleUser, value);
        }

        /// <summary>
        /// Null, the default, until a process id is assigned.
        /// </summary>
        public int? ProcessId
        {
            get => _processId;
            set => this.RaiseAndSetIfChanged(ref _processId, value);
        }

        /// <summary>
        /// Checked in the multi-play list, to play with the others checked.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set => this.RaiseAndSetIfChanged(ref _isSelected, value);
        }
    }
}
