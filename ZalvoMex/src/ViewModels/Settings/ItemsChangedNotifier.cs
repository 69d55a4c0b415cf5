using System.Collections.Specialized;

namespace ZalvoMex.ViewModels.Settings
{
    /// <summary>
    /// Where a setting list tells its listeners of its changes: Reset when it is reloaded, Move when its order is saved.
    /// </summary>
    public class ItemsChangedNotifier
    {
        public NotifyCollectionChangedEventHandler Changed { get; set; }
    }
}
