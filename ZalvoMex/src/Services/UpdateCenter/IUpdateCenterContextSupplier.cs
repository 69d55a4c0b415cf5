/*
 * Owns the update center's entries, at most one per build, and announces changes to the list;
 * notifications can be suspended and batched.
 */
using System;
using System.Collections.Generic;
using Formula.Data.Game;
using ZalvoMex.Services.GameJobs;

namespace ZalvoMex.Services.UpdateCenter
{
    public interface IUpdateCenterContextSupplier
    {
        IReadOnlyList<IUpdateCenterContext> UpdateContextList { get; }

        event EventHandler<EventArgs> UpdateContextCollectionChanged;

        /// <summary>
        /// Dispose the returned object to resume; changes made meanwhile are announced once.
        /// </summary>
        IDisposable SuspendNotifications();

        void AddUpdateContext(GameJobState gameJobState);

        void ResetUpdateRequiredContextList();

        void DeleteUpdateContext(params BuildId[] buildIds);

        IUpdateCenterContext GetUpdateContext(BuildId buildId);

        void Clear();

         void Sort(IList<BuildId> buildIds);
    }
}
