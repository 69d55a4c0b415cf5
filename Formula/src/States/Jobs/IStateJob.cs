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
        /// Runs the job to its end; returns the job its handler adds after it, or null.
        /// </summary>
        Task<IStateJobBuilder<StateProgress, StateResult>> RunAsync(CancellationToken cancellationToken);

        Task CancelAsync();

        Task<bool> PauseAsync();

        Task<bool> ResumeAsync();
    }
}
