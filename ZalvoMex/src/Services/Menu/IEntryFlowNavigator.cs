/*
 * Contract for turning an uninstall, a game shortcut, a store link or the launcher's shortcut into
 * an entry flow, and for navigating to a flow.
 */
using ZalvoMex.Models;
using Formula.Data.Game;

namespace ZalvoMex.Services.Menu
{
    public interface IEntryFlowNavigator
    {
        EntryFlow ResolveUninstallEntryFlow(GameInfo gameInfo);
        EntryFlow ResolveGameShortcutEntryFlow(GameInfo gameInfo);
        EntryFlow ResolveStoreEntryFlow(string appGroupCode, string gameDetail);
        EntryFlow ResolvePurpleShortcutEntryFlow();
        void Navigate(EntryFlow entryFlow);
    }
}
