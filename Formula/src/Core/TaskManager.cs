using System;
using System.Threading;
using System.Threading.Tasks;

namespace Formula.Core
{
    /// <summary>
    /// Runs the work given to it one piece after another, in the order it comes.
    /// </summary>
    public class TaskManager
    {
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        public async Task<T> RunAsync<T>(Func<Task<T>> work)
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                return await work().ConfigureAwait(false);
            }
            finally
            {
                _semaphore.Release();
            }
        }
    }
}
