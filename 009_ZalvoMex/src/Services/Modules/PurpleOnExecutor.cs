using Formula.Data.Modules;
using Formula.Services.Log;
using ZalvoMex.Events;
using ZalvoMex.Models;
using ZalvoMex.Services.PurpleOn;
using System;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Runs PurpleOn through its service.
    /// </summary>
    public class PurpleOnExecutor : ModuleExecutor
    {
        /// <summary>
        /// Lazy, so the service is resolved only when PurpleOn runs.
        /// </summary>
        private readonly Lazy<Services.PurpleOn.IPurpleOnService> _lazyPurpleOnService;
    }
}
