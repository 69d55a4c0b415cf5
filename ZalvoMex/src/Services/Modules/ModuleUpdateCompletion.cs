/*
 * Calls a module update's completion handler at most once, whichever order the start result and
 * the final status arrive in. Started records the start result and completes at once if the start
 * failed or the final status already came. Finished records the status and completes only once the
 * start result is known. The lock orders the two, and the flag in Complete stops a second call.
 */
using System;
using ZalvoMex.Models;

namespace ZalvoMex.Services.Modules
{
    internal sealed class ModuleUpdateCompletion
    {
        private readonly Action<ModuleUpdateResult> _completeHandler;
        private readonly object _lock = new object();

        private bool _completed;
        private ModuleServiceStatus? _finishedStatus;
        private ModuleUpdateStartResult _startResult;

        public ModuleUpdateCompletion(Action<ModuleUpdateResult> completeHandler)
        {
            _completeHandler = completeHandler;
        }

        /// <summary>
        /// A start that failed completes at once; one that started waits for its final status,
        /// which may have come before.
        /// </summary>
        public void Started(ModuleUpdateStartResult startResult)
        {
            ModuleServiceStatus? finishedStatus;
            lock (_lock)
            {
                _startResult = startResult;
                // A failed start completes as FailedUpdate even if a final status was recorded
                // before it.
                finishedStatus = startResult.IsStart ? _finishedStatus : ModuleServiceStatus.FailedUpdate;
            }
            if (finishedStatus != null)
                Complete(finishedStatus.Value);
        }

        public void Finished(ModuleServiceStatus status)
        {
            lock (_lock)
            {
                _finishedStatus = status;
                if (_startResult == null)
                    return;
            }
            Complete(status);
        }

        private void Complete(ModuleServiceStatus status)
        {
            lock (_lock)
            {
                if (_completed)
                    return;
                _completed = true;
            }
            // Success means the final status is CompletedUpdate; the handler is optional.
            _completeHandler?.Invoke(new ModuleUpdateResult(_startResult.Pod, status == ModuleServiceStatus.CompletedUpdate, _startResult.ThrowError, status));
        }
    }
}
