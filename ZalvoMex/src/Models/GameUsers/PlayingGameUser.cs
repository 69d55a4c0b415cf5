/*
 * Marks a game user as playing. The start time is taken when the object is made, and IsPlaying
 * starts true and raises a change notification when it is set to another value.
 */
namespace ZalvoMex.Models.GameUsers
{
    using System;
    using System.Reactive.Linq;

    using ReactiveUI;

    public class PlayingGameUser : ReactiveObject
    {
        private string _presenceId;

        private readonly DateTime _startedAt;

        private readonly GameUser _gameUser;

        private bool _isPlaying;

        public PlayingGameUser(GameUser gameUser)
        {
            _gameUser = gameUser;
            // Local time, not UTC.
            _startedAt = DateTime.Now;
            _isPlaying = true;
        }

        public GameUser GameUser => _gameUser;

        /// <summary>
        /// False once the game is no longer seen running.
        /// </summary>
        public bool IsPlaying
        {
            get => _isPlaying;
            set => this.RaiseAndSetIfChanged(ref _isPlaying, value);
        }
    }
}
