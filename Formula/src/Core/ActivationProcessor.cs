namespace Formula.Core
{
    /// <summary>
    /// Keeps the instance last activated.
    /// </summary>
    public class ActivationProcessor<T> : IActivationProcessor<T>
    {
        public ActivationProcessor(T initial)
        {
            Current = initial;
        }

        public T Current { get; private set; }

        public void Activate(T instance) => Current = instance;
    }
}
