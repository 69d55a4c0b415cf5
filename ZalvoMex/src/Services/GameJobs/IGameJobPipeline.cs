/*
 * Contract for the pipeline that runs game jobs. It exposes separate channels for install, update
 * and execute jobs, starts a job for a build from a builder, tells whether a user already has a
 * job, and lets job event handling be switched on or off.
 */
using System;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.States.Channels;
using Formula.States.Configuration;
using Formula.States.Jobs;
using ZalvoMex.Models.GameUsers;

namespace ZalvoMex.Services.GameJobs
{
    public interface IGameJobPipeline : IDisposable, IStateJobPipeline
    {
        IStateJobChannel GetInstallChannel();
        IStateJobChannel GetUpdateChannel();
        IStateJobChannel GetExecuteChannel();
        Task StartAsync(BuildId buildId, IStateJobBuilder<GameStateProgress, GameStateResult> builder, bool isForce = false);
        bool IsExistedJob(GameUser gameUser);
        bool IsJobEventHandlerEnabled { get; set; }
    }
}
