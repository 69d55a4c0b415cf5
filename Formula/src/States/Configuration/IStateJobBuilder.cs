using Formula.States.Channels;
using Formula.States.Jobs;

namespace Formula.States.Configuration
{
    /// <summary>
    /// Builds a state job reporting <typeparamref name="TProgress"/> and ending in <typeparamref name="TResult"/>.
    /// </summary>
    public interface IStateJobBuilder<out TProgress, out TResult>
    {
        /// <summary>
        /// The channel the job is queued on.
        /// </summary>
        IStateJobChannel Channel { get; }

        IStateJob Build();
    }
}
