using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;

namespace Formula.View.Core
{
    public static class ViewModelActivatorExtensions
    {
        /// <summary>
        /// Starts the task under the activator: it is let go when the view model is deactivated.
        /// </summary>
        public static void StartTask(this ViewModelActivator activator, Func<Task> task) =>
            Observable.FromAsync(task).TakeUntil(activator.Deactivated).Subscribe();
    }
}
