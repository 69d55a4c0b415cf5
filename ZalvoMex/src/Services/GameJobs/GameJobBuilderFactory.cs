/*
 * Creates state job builders for installing, uninstalling, running, updating and file-checking a
 * game, and for the program's own update. Each Get picks one of the pipeline's three channels
 * (install, execute or update), a processor type resolved from the IoC container, and the caller's
 * handler, then hands them to the generic Build. The overload is chosen by the context and handler
 * types: a GameUpdateContext goes to GameUpdater with an update handler, but to GameFileInspector
 * with a check-files handler.
 */
using System;
using Formula.Core.IoC;
using Formula.States.Channels;
using Formula.States.Configuration;
using Formula.States.Jobs;
using ZalvoMex.Models;
using ZalvoMex.Services.GameJobs.GameExecutor;
using ZalvoMex.Services.UpdateCenter;

namespace ZalvoMex.Services.GameJobs
{
    public class GameJobBuilderFactory : IGameJobBuilderFactory
    {
        /// <summary>
        /// The source of the three channels; every builder made on one channel shares it.
        /// </summary>
        private readonly IGameJobPipeline _gameJobPipeline;

        public GameJobBuilderFactory(IGameJobPipeline gameJobPipeline)
        {
            _gameJobPipeline = gameJobPipeline;
        }

        /// <summary>
        /// Installs and uninstalls share the install channel, so a build is never both at once.
        /// </summary>
        public IStateJobBuilder<GameStateProgress, GameStateResult> Get(GameInstallContext context, GameInstallJobHandler handler)
        {
            // IoC.Resolve is passed as a factory, not called here; resolution happens when the
            // builder invokes it.
            return Build(_gameJobPipeline.GetInstallChannel(), context, IoC.Resolve<GameSilentDownloadInstaller>, handler);
        }

        public IStateJobBuilder<GameStateProgress, GameStateResult> Get(GameUninstallContext context, GameUninstallJobHandler handler)
        {
            return Build(_gameJobPipeline.GetInstallChannel(), context, IoC.Resolve<GameUninstaller>, handler);
        }

        /// <summary>
        /// Runs get a channel of their own, apart from installs and updates.
        /// </summary>
        public IStateJobBuilder<GameStateProgress, GameStateResult> Get(GameExecuteContext context, GameExecuteJobHandler handler)
        {
            return Build(_gameJobPipeline.GetExecuteChannel(), context, IoC.Resolve<PcGameExecutor>, handler);
        }

        /// <summary>
        /// The launcher's own update goes through the update channel like a game's.
        /// </summary>
        public IStateJobBuilder<GameStateProgress, GameStateResult> GetPurpleBuilder(PurpleUpdateContext context, GameCheckFilesJobHandler handler)
        {
            return Build(_gameJobPipeline.GetUpdateChannel(), context, IoC.Resolve<PurpleUpdater>, handler);
        }

        public IStateJobBuilder<GameStateProgress, GameStateResult> Get(GameUpdateContext context, GameUpdateJobHandler handler)
        {
            return Build(_gameJobPipeline.GetUpdateChannel(), context, IoC.Resolve<GameUpdater>, handler);
        }

        /// <summary>
        /// File checks share the update channel, so a build never updates and checks at once.
        /// </summary>
        public IStateJobBuilder<GameStateProgress, GameStateResult> Get(GameUpdateContext context, GameCheckFilesJobHandler handler)
        {
            return Build(_gameJobPipeline.GetUpdateChannel(), context, IoC.Resolve<GameFileInspector>, handler);
        }

        /// <summary>
        /// TResult needs a parameterless constructor, and TContext must be a GameJobContext; this
        /// one method serves every overload.
        /// </summary>
        private static IStateJobBuilder<GameStateProgress, GameStateResult> Build<TContext, TResult>(IStateJobChannel channel, TContext context,
            Func<ContextProcessorBase<TContext, GameStateProgress, TResult>> processorFactory, GameJobHandler<GameStateProgress, TResult> handler)
            where TContext : GameJobContext
            where TResult : GameStateResult, new()
        {
            return new StateJobBuilder<TContext, GameStateProgress, TResult>(channel, context, processorFactory, handler);
        }
    }
}
