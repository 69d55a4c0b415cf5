using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Formula.Agents.PurpleOn;
using Formula.Services.Log.Handlers;
using Newtonsoft.Json.Linq;

namespace Formula.Agents.Managers
{
    /// <summary>
    /// Hands each SDK message from a game to the handler of its type.
    /// </summary>
    public class PurpleSdkHandlerManager
    {
        private readonly Dictionary<string, IPurpleSdkHandler> _handlers;
        private readonly ILogHandler _logHandler;

        public PurpleSdkHandlerManager(IEnumerable<IPurpleSdkHandler> handlers, ILogHandler logHandler)
        {
            _handlers = handlers.ToDictionary(x => x.Type);
            _logHandler = logHandler;
        }

        public Task HandleAsync(string sourceId, string instanceName, string appGroupCode, string message)
        {
            var type = (string)JObject.Parse(message)["type"] ?? string.Empty;
            if (_handlers.TryGetValue(type, out var handler))
                return handler.HandleAsync(sourceId, instanceName, appGroupCode, message);

            _logHandler.WriteError($"[PurpleSdkHandlerManager] no handler for {type} from {sourceId}");
            return Task.CompletedTask;
        }
    }
}
