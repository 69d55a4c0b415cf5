/*
 * Contract for controlling update tasks by game id: force, check, cancel, pause, resume,
 * reprioritise or fail one. It also exposes a status and a requesting flag.
 */
using JetBrains.Annotations;
using ZalvoMex.Models;
using System.Threading.Tasks;

namespace ZalvoMex.Services.UpdateCenter
{
   public interface IUpdateTaskHandler
   {
      UpdateTaskStatus Status { get; }

      bool IsRequesting { get; }

      Task ForceUpdateAsync(string gameId);

      Task ForceCheckFilesAsync(string gameId);

      Task CancelAsync(string gameId);

      Task CancelAllAsync();

      Task CancelAllPendingAsync();

      Task PauseAsync(string gameId);

      Task ResumeAsync(string gameId);

      Task RaisePriorityAsync(string gameId);

      Task OccurUpdateErrorAsync(string gameId);
   }
}
