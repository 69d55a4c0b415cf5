using System;
using Formula.Services.Log.Handlers;
using PurpleAgentRemote;

namespace Formula.Agents.Managers
{
    /// <summary>
    /// Owns the program's one connection to the local agent (002's Remote): sets who is signed in,
    /// starts the agent process when it is not running, and connects over the port the agent
    /// writes in shared memory. Once connected, the Remote's own timer restarts the agent when it
    /// is gone.
    /// </summary>
    public class PurpleZoneAgentManager : IDisposable
    {
        private readonly ILogHandler _logHandler;

        public PurpleZoneAgentManager(Remote remote, ILogHandler logHandler)
        {
            Remote = remote;
            _logHandler = logHandler;
        }

        public Remote Remote { get; }

        public bool IsConnected => Remote.IsAlive();

        /// <summary>
        /// Registers the client with the agent (the Remote sends setClientInfo and bosskey on open);
        /// false when the agent could not be reached.
        /// </summary>
        public bool Start(string account, string version, string userStoreType, string serviceRegion, string sessionId)
        {
            Remote.Account = account;
            Remote.Version = version;
            Remote.userStoreType = userStoreType;
            Remote.ServiceRegion = serviceRegion;
            Remote.SessionId = sessionId;
            try
            {
                if (!Remote.IsRunningAgent())
                    Remote.StartAgent();
            }
            catch (Exception e)
            {
                _logHandler.WriteError($"[PurpleZoneAgentManager] agent start failed: {e.Message}");
            }

            try
            {
                return Remote.Connect();
            }
            catch (Exception e)
            {
                _logHandler.WriteError($"[PurpleZoneAgentManager] agent connect failed: {e.Message}");
                return false;
            }
        }

        /// <summary>
        /// Tells the agent to exit (the Remote connects for it if need be) and closes the link.
        /// </summary>
        public void Stop()
        {
            try
            {
                Remote.Stop();
            }
            catch (Exception e)
            {
                _logHandler.WriteError($"[PurpleZoneAgentManager] agent stop failed: {e.Message}");
            }
        }

        public void Dispose() => Remote.Dispose();
    }
}
