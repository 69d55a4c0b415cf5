using System.Threading;
using System.Threading.Tasks;
using Formula.States.Configuration;
using Formula.States.Data;

namespace Formula.States.Jobs
{
    /// <summary>
    /// One run of a job that a <see cref="IStateJobBuilder{TProgress,TResult}"/> builds.
    /// </summary>
    public interface IStateJob
    {
        /// <summary>
        /// Runs the job to its end, keeping its result.
        /// </summary>
        Task RunAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Hands the kept result to the handler; returns the job the handler adds after it, or null.
        /// The channel calls it once the job no longer counts as running, so the handler may queue
        /// another job for the same key.
        /// </summary>
        Task<IStateJobBuilder<StateProgress, StateResult>> EndAsync();

        Task CancelAsync();

        Task<bool> PauseAsync();

        Task<bool> ResumeAsync();
    }
}
