/*
 * Commands for the update center: start, update, check, install, pause, resume or cancel a game's
 * job, report an error, and queue tasks to run in order.
 */
using System.Threading.Tasks;
using Formula.Data.Game;
using ZalvoMex.Models;

namespace ZalvoMex.Services.UpdateCenter
{
    public interface IUpdateCenterTaskHandler
    {
        bool IsRequesting { get;}

        bool IsEnabled { get; set; }

        Task ForceStartAsync(GameInfo gameInfo);

        Task ForceUpdateAsync(GameInfo gameInfo);

        Task ForceCheckFilesAsync(GameInfo gameInfo);

        Task ForceInstallAsync(GameInfo gameInfo);

        Task CancelAsync(GameInfo gameInfo);

        Task CancelAllAsync();

        Task PauseAsync(GameInfo gameInfo);

        Task ResumeAsync(GameInfo gameInfo);

        Task OccurUpdateErrorAsync(GameInfo gameInfo);

        /// <summary>
        /// Takes any number of games for one request type.
        /// </summary>
        Task StartUpdateAsync(UpdateRequestType updateRequestType, params GameInfo[] gameInfos);

        Task StopUpdateCenterTaskAsync();

        /// <summary>
        /// Runs the task after the requests before it.
        /// </summary>
        void Put(UpdateCenterTask updateCenterTask);
    }
}
