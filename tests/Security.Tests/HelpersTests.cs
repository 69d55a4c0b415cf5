using System;
using Xunit;
using ZalvoMex.Helpers;

namespace Security.Tests
{
    /// <summary>
    /// The rules of 009's static helpers that jobs rest on.
    /// </summary>
    public class HelpersTests
    {
        [Fact]
        public void RestartPassesOnOnlyTheBareKnownFlags()
        {
            var args = new[] { "--clear-cache", "--service-network", "live", "--restart-sign-in", "--no-such-option", "--allow-multi-launcher" };

            Assert.Equal(new[] { "--clear-cache", "--allow-multi-launcher" }, ArgumentHelper.GetRestartArguments(args));
        }

        [Fact]
        public void GamePresenceHasOneOwnerUntilReleased()
        {
            var key = "presence-" + Guid.NewGuid().ToString("N");

            Assert.True(GamePresence.Register(key));
            Assert.True(GamePresence.IsPresent(key));
            Assert.False(GamePresence.Register(key));

            GamePresence.Unregister(key);
            Assert.False(GamePresence.IsPresent(key));
        }
    }
}
