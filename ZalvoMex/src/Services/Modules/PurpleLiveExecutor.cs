/*
 * Module executor holding a lazily created agent service reference.
 */
using System;
using ZalvoMex.Services.Agent;

namespace ZalvoMex.Services.Modules
{
    public class PurpleLiveExecutor : ModuleExecutor
    {
        private readonly Lazy<IPurpleZoneAgentService> _lazyPurpleZoneAgentService;
    }
}
