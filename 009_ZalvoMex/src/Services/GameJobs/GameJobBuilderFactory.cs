using System;
using Formula.Core.IoC;
using Formula.States.Channels;
using Formula.States.Configuration;
using Formula.States.Jobs;
using ZalvoMex.Models;
using ZalvoMex.Services.UpdateCenter;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Builds game jobs and runs them through the shared pipeline.
    /// </summary>
    public class GameJobBuilderFactory : IGameJobBuilderFactory
    {
        private readonly IGameJobPipeline _gameJobPipeline;

        public GameJobBuilderFactory(IGameJobPipeline gameJobPipeline)
        {
            _gameJobPipeline = gameJobPipeline;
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

        private static IStateJobBuilder<GameStateProgress, GameStateResult> Build<TContext, TResult>(IStateJobChannel channel, TContext context,
            Func<ContextProcessorBase<TContext, GameStateProgress, TResult>> processorFactory, GameJobHandler<GameStateProgress, TResult> handler)
            where TResult : GameStateResult, new()
        {
            return new StateJobBuilder<TContext, GameStateProgress, TResult>(channel, context, processorFactory, handler);
        }
    }
}
