/*
 * Contract for a web content menu: a clicked flag, a settable home address and an event for its
 * change.
 */
using System;
using System.Reactive;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    public interface IWebContentMenuViewModel
    {
        bool Clicked { get; set; }

        event EventHandler<EventArgs> HomeUriChanged;

        string HomeUri { get; }

        void SetHomeUri(string homeUri, bool navigate);
    }
}
