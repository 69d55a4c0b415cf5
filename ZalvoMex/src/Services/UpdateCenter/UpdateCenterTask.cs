using System;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.UpdateCenter
{
    /// <summary>
    /// Work that the update center's view hands to the task handler, run in turn with its requests;
    /// a failure is logged.
    /// </summary>
    public class UpdateCenterTask
    {
        private readonly Func<Task> _action;
        private readonly ILogHandler _logHandler;

        public UpdateCenterTask(Func<Task> action, ILogHandler logHandler)
        {
            _action = action;
            _logHandler = logHandler;
        }

        public async Task RunAsync()
        {
            try
            {
                await _action().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logHandler.WriteError($"[UpdateCenterTask] {e}");
            }
        }
    }
}
