/*
 * Contract for system push notices. It raises MessageReceived and has a notify method for game
 * update start and completion, for download, update and file-check errors, and for the launcher's
 * own update completion.
 */
using Formula.Data.Game;
using ZalvoMex.Events;
using System;

namespace ZalvoMex.Services.Notifications
{
    public interface ISystemPushMessageService
    {
        event EventHandler<SystemPushMessageEventArgs> MessageReceived;
        void NotifyGameUpdateStarted(GameInfo gameInfo);
        void NotifyGameUpdateCompleted(GameInfo gameInfo);
        void NotifySelfUpdateCompleted();
        void NotifyGameDownloadError(GameInfo gameInfo);
        void NotifyGameUpdateError(GameInfo gameInfo);
        void NotifyGameFileCheckError(GameInfo gameInfo);
        /// <summary>
        /// A push message the signed-in user received from the platform.
        /// </summary>
        void NotifyPushMessage(SystemPushMessageEventArgs message);
    }
}
