using System;
using System.Threading.Tasks;

namespace Formula.Core.Extensions
{
    /// <summary>
    /// Extensions of tasks.
    /// </summary>
    public static class TaskExtensions
    {
        /// <summary>
        /// Waits for <paramref name="task"/> at most <paramref name="timeout"/>; past it throws TaskCanceledException.
        /// </summary>
        public static async Task WithTimeout(this Task task, TimeSpan timeout)
        {
            if (await Task.WhenAny(task, Task.Delay(timeout)).ConfigureAwait(false) != task)
                throw new TaskCanceledException(task);

            await task.ConfigureAwait(false);
        }
    }
}
