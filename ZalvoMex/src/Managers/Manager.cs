using System;

namespace ZalvoMex.Managers
{
    /// <summary>
    /// Values kept by a string key; with a value factory, a missing key gets its value from it.
    /// </summary>
    public class Manager<T> : ExtendedManager<string, T>, IManager<T>
        where T : class
    {
        public Manager()
        {
        }

        public Manager(Func<string, T> valueFactory)
            : base(valueFactory)
        {
        }
    }
}
