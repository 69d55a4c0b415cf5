namespace Formula.States.Configuration
{
    /// <summary>
    /// Builds a state job reporting <typeparamref name="TProgress"/> and ending in <typeparamref name="TResult"/>.
    /// </summary>
    public interface IStateJobBuilder<TProgress, TResult>
    {
    }
}
