using Formula.Agents.PurpleOn;
using System;
using ZalvoMex.Services.GameJobs;
using Formula.Agents.PurpleOn.Models;
using ZalvoMex.Managers;
using ZalvoMex.Properties;

namespace ZalvoMex.Services.PurpleOn
{
    /// <summary>
    /// Sends responses through the proxy manager; game details come from the game info manager.
    /// </summary>
    public class PurpleOnResponseSender : IPurpleOnResponseSender
    {
        #region Private fields
        private readonly Lazy<IPurpleOnProxyManager> _purpleOnProxyManager;
        private readonly Lazy<IGameInfoManager> _gameInfoManager;

        #endregion
    }
}
