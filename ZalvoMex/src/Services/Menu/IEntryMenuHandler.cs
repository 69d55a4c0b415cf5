/*
 * Contract for working out the start's entry menu, applying it, reading it and clearing it.
 */
using ZalvoMex.Models;

namespace ZalvoMex.Services.Menu
{
    public interface IEntryMenuHandler
    {
        void SetEntryMenu();
        void ApplyEntryMenu();
        NavigationBarMenu GetEntryMenu();
        void Clear();
    }
}
