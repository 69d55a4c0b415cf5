using Splat;

namespace Formula.Core.IoC
{
    /// <summary>
    /// Resolves the program's services from Splat's locator, where the program registers them.
    /// </summary>
    public static class IoC
    {
        public static T Resolve<T>() => Locator.Current.GetService<T>();
    }
}
