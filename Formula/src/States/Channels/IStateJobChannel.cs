using System.Threading.Tasks;
using Formula.States.Configuration;
using Formula.States.Data;

namespace Formula.States.Channels
{
    /// <summary>
    /// A channel state jobs run in, one at a time, queued by key (a build).
    /// </summary>
    public interface IStateJobChannel
    {
        /// <summary>
        /// When false, job events are not passed on to the jobs' handlers.
        /// </summary>
        bool IsJobEventHandlerEnabled { get; set; }

        /// <summary>
        /// Queues the job under key. Unless isForce, a key that already has a job queued or running
        /// gets no second one.
        /// </summary>
        Task EnqueueAsync(object key, IStateJobBuilder<StateProgress, StateResult> builder, bool isForce = false);

        /// <summary>
        /// Whether key has a job queued or running.
        /// </summary>
        bool Contains(object key);

        /// <summary>
        /// Drops key's queued jobs and cancels its running one.
        /// </summary>
        Task CancelAsync(object key);

        /// <summary>
        /// Drops every queued job and cancels the running one; returns their keys.
        /// </summary>
        Task<object[]> CancelAllAsync();

        /// <summary>
        /// Drops every queued job, leaving the running one; returns their keys.
        /// </summary>
        object[] CancelAllPending();

        Task<bool> PauseAsync(object key);

        Task<bool> ResumeAsync(object key);
    }
}
