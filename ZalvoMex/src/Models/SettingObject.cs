/*
 * Base for stored settings, with a flag to ignore changes and a handler for setting-changed
 * events.
 */
using System;
using ZalvoMex.Events;
using ReactiveUI;

namespace ZalvoMex.Models {
    public class SettingObject : ReactiveObject {
        private bool _ignoreObjectChanged;
        private EventHandler<SettingChangedEventArgs> _changedEventHandler;
    }
}
