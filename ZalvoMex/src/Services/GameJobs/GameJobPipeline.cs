using System.Linq;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.States.Channels;
using Formula.States.Configuration;
using ZalvoMex.Models.GameUsers;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// The game jobs' pipeline: install, update (file checks too) and execute channels, each running
    /// its jobs one at a time, queued per build. A builder names its channel.
    /// </summary>
    public class GameJobPipeline : IGameJobPipeline
    {
        private readonly IStateJobChannel _installChannel;
        private readonly IStateJobChannel _updateChannel;
        private readonly IStateJobChannel _executeChannel;

        /// <summary>
        /// updateChannelHandler orders the update channel; without one it keeps queue order.
        /// </summary>
        public GameJobPipeline(StateJobChannelHandlerBase updateChannelHandler)
        {
            _installChannel = new StateJobChannel();
            _updateChannel = new StateJobChannel(updateChannelHandler);
            _executeChannel = new StateJobChannel();
        }

        private IStateJobChannel[] Channels => new[] { _installChannel, _updateChannel, _executeChannel };

        public bool IsJobEventHandlerEnabled
        {
            get => _updateChannel.IsJobEventHandlerEnabled;
            set
            {
                foreach (var channel in Channels)
                {
                    channel.IsJobEventHandlerEnabled = value;
                }
            }
        }

        public IStateJobChannel GetInstallChannel() => _installChannel;

        public IStateJobChannel GetUpdateChannel() => _updateChannel;

        public IStateJobChannel GetExecuteChannel() => _executeChannel;

        public Task StartAsync(BuildId buildId, IStateJobBuilder<GameStateProgress, GameStateResult> builder, bool isForce = false)
        {
            return builder.Channel.EnqueueAsync(buildId, builder, isForce);
        }

        public bool IsExistedJob(GameUser gameUser) => Channels.Any(channel => channel.Contains(gameUser.BuildId));

        /// <summary>
        /// Cancels every job of every channel.
        /// </summary>
        public void Dispose()
        {
            Task.WaitAll(Channels.Select(channel => (Task)channel.CancelAllAsync()).ToArray());
        }
    }
}
