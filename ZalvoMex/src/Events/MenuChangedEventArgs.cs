/*
 * Event data that carries the navigation bar menu that changed, set once in the constructor.
 */
using System;
using ZalvoMex.Models;

namespace ZalvoMex.Events
{
    public class MenuChangedEventArgs : EventArgs
    {
        private readonly NavigationBarMenu _menu;

        public MenuChangedEventArgs(NavigationBarMenu menu)
        {
            _menu = menu;
        }

        public NavigationBarMenu Menu => _menu;
    }
}
