namespace ZalvoMex.Models.GameUsers
{
    using System;
    using System.Reactive.Linq;

    using ReactiveUI;

    /// <summary>
    /// Pairs a game user with a presence id and the time play started; the start time never changes
    /// after construction.
    /// </summary>
    public class PlayingGameUser : ReactiveObject
    {
        private string _presenceId;

        private readonly DateTime _startedAt;

        private readonly GameUser _gameUser;

        private bool _isPlaying;
    }
}
