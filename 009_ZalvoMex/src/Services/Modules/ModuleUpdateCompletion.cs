using System;
using Formula.Data.Modules;
using Formula.Services.Log;
using Formula.Services.Log.Models.Logis.Params;
using ZalvoMex.Constants;
using ZalvoMex.Models;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Makes sure the completion handler of a module update runs once, even when status events
    /// race.
    /// </summary>
    internal sealed class ModuleUpdateCompletion
    {
        private readonly Action<ModuleUpdateResult> _completeHandler;
        private readonly object _lock = new object();

        /// <summary>
        /// Checked and set under _lock; once true, later completion calls are ignored.
        /// </summary>
        private bool _completed;
        /// <summary>
        /// Null until a final status is known.
        /// </summary>
        private ModuleServiceStatus? _finishedStatus;
        private ModuleUpdateStartResult _startResult;
    }
}
