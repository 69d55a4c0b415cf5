/*
 * Hands out one TaskManager per key, made on the first request for that key and returned to every
 * later one.
 */
using Formula.Core;
using Formula.Data.Game;
using System.Collections.Concurrent;

namespace ZalvoMex.Services.Game
{
    public class GameTaskManager
    {
        private readonly ConcurrentDictionary<string, TaskManager> _taskManagers = new ConcurrentDictionary<string, TaskManager>();

        public TaskManager Get(string key) => _taskManagers.GetOrAdd(key, _ => new TaskManager());
    }
}
