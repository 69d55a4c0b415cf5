using System;
using ZalvoMex.Models;

namespace ZalvoMex.Events
{
    public class MenuChangedEventArgs : EventArgs
    {
        private readonly NavigationBarMenu _menu;
    }
}
