namespace Formula.Core
{
    /// <summary>
    /// Hands a newly made instance to the program; the last one activated is the current one.
    /// </summary>
    public interface IActivationProcessor<T>
    {
        T Current { get; }

        void Activate(T instance);
    }
}
