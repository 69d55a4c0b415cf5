using System.Threading.Tasks;
using Formula.States.Configuration;
using Formula.States.Data;

namespace Formula.States.Jobs
{
    /// <summary>
    /// The callbacks a builder binds to its job: start, progress, completion and error, and the
    /// job that follows a completed one.
    /// </summary>
    public interface IStateJobHandler<in TProgress, in TResult>
        where TProgress : StateProgress
        where TResult : StateResult
    {
        Task OnStartedAsync();

        Task OnProgressAsync(TProgress progress);

        Task OnCompletedAsync(TResult result);

        /// <summary>
        /// The job failed, threw or was cancelled.
        /// </summary>
        Task OnErrorAsync(TResult result);

        /// <summary>
        /// The job to queue after this one has ended with <paramref name="result"/>; null for none.
        /// </summary>
        Task<IStateJobBuilder<StateProgress, StateResult>> GetNextJobAsync(TResult result);
    }
}
