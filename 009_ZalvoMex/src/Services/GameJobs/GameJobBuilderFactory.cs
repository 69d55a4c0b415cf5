using ZalvoMex.Models;
using ZalvoMex.Services.GameJobs.GameExecutor;
using ZalvoMex.Services.UpdateCenter;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Builds game jobs and runs them through the shared pipeline.
    /// </summary>
    public class GameJobBuilderFactory : IGameJobBuilderFactory
    {
        private readonly IGameJobPipeline _gameJobPipeline;
    }
}
