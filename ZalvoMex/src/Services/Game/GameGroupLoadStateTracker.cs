/*
 * Keeps each game group's load state under its id string, answers Idle for a group that was never
 * set, and logs each transition.
 */
using Formula.Services.Log.Handlers;
using ZalvoMex.Models;
using System.Collections.Concurrent;
using Formula.Data.Game;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// 게임 그룹 로딩 상태를 스레드 안전하게 관찰하기 위한 추적기입니다.
    /// </summary>
    public sealed class GameGroupLoadStateTracker
    {
        private readonly ILogHandler _logHandler;
        /// <summary>
        /// Makes Set's read, compare and write one step, so two callers setting the same state
        /// cannot both report a change; Get and Clear run without it.
        /// </summary>
        private readonly object _lock;
        private readonly ConcurrentDictionary<string, GameGroupLoadState> _states = new ConcurrentDictionary<string, GameGroupLoadState>();

        public GameGroupLoadStateTracker(ILogHandler logHandler)
        {
            _logHandler = logHandler;
            _lock = new object();
        }

        public GameGroupLoadState Get(GroupId groupId) => _states.TryGetValue(groupId.Value, out var state) ? state : GameGroupLoadState.Idle;

        /// <summary>
        /// Returns whether the state changed.
        /// </summary>
        public bool Set(GroupId groupId, GameGroupLoadState state)
        {
            lock (_lock)
            {
                var previous = Get(groupId);
                // Setting the state a group already has, such as Loading on Loading, returns false
                // and logs nothing.
                if (previous == state)
                {
                    return false;
                }

                _states[groupId.Value] = state;
                _logHandler.Debug($"[GameGroupLoadState] {groupId.Value}: {previous} -> {state}");
                return true;
            }
        }

        public void Clear() => _states.Clear();
    }
}
