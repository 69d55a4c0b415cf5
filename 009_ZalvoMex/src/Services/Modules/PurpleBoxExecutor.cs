using Formula.Data.Modules;
using Formula.Services.Log;
using Formula.Updaters;
using ZalvoMex.Constants;
using ZalvoMex.Events;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.PurpleBox;
using System;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Runs PurpleBox through the agent, one request at a time.
    /// </summary>
    public class PurpleBoxExecutor : ModuleExecutor
    {
        /// <summary>
        /// Guards _isBusy against overlapping runs.
        /// </summary>
        private readonly object _lock = new object();

        private readonly Lazy<IPurpleZoneAgentService> _lazyPurpleZoneAgentService;
        private readonly Lazy<IPurpleBoxService> _lazyPurpleBoxService;

        /// <summary>
        /// True while a run or exit request is in progress.
        /// </summary>
        private bool _isBusy = false;
    }
}
