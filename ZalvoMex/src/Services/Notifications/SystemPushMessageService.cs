/*
 * Turns game and self-update events into notification messages with fixed English text, logs each
 * one at debug level and raises MessageReceived with it. All public methods lead to Notify, so
 * every message is logged whether or not anyone listens.
 */
using Formula.Data.Game;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models.Logis.Params;
using ZalvoMex.Events;
using System;

namespace ZalvoMex.Services.Notifications
{
    /// <summary>
    /// Builds notification messages, logs them and raises MessageReceived.
    /// </summary>
    public class SystemPushMessageService : ISystemPushMessageService
    {
        private readonly ILogHandler _logHandler;
        private EventHandler<SystemPushMessageEventArgs> _messageReceived;

        public SystemPushMessageService(ILogHandler logHandler)
        {
            _logHandler = logHandler;
        }

        public event EventHandler<SystemPushMessageEventArgs> MessageReceived
        {
            add => _messageReceived += value;
            remove => _messageReceived -= value;
        }

        public void NotifyGameUpdateStarted(GameInfo gameInfo) => Notify(new GameSystemPushMessageEventArgs(gameInfo, "The update has started."));

        public void NotifyGameUpdateCompleted(GameInfo gameInfo) => Notify(new GameSystemPushMessageEventArgs(gameInfo, "The update is complete."));

        /// <summary>
        /// The launcher message has no game, so its first argument is an empty string.
        /// </summary>
        public void NotifySelfUpdateCompleted() => Notify(new SystemPushMessageEventArgs(string.Empty, "The launcher has been updated."));

        public void NotifyGameDownloadError(GameInfo gameInfo) => Notify(new GameSystemPushMessageEventArgs(gameInfo, "The download failed."));

        public void NotifyGameUpdateError(GameInfo gameInfo) => Notify(new GameSystemPushMessageEventArgs(gameInfo, "The update failed."));

        public void NotifyGameFileCheckError(GameInfo gameInfo) => Notify(new GameSystemPushMessageEventArgs(gameInfo, "Checking the game files failed."));

        /// <summary>
        /// A platform push message is passed on unchanged.
        /// </summary>
        public void NotifyPushMessage(SystemPushMessageEventArgs message) => Notify(message);

        private void Notify(SystemPushMessageEventArgs message)
        {
            _logHandler.Debug($"[{nameof(SystemPushMessageService)}] {message.Title}: {message.Message}");
            // Subscribers run synchronously on the caller's thread; with none, the message is only
            // logged.
            _messageReceived?.Invoke(this, message);
        }
    }
}
