using System;
using ZalvoMex.Models;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Keeps a menu item's status in step with the service it stands for; Dispose ends that.
    /// </summary>
    public interface IMenuStatusHandler : IDisposable
    {
        /// <summary>
        /// Follows the service for the menu item; a menu item of another kind is left alone.
        /// </summary>
        void Initialize(PurpleBadgedMenuItem menuItem);
    }
}
