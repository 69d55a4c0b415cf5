/*
 * Event data for a setting change: a property's name and new value, or a reset.
 */
using System;

namespace ZalvoMex.Events
{
    public class SettingChangedEventArgs : EventArgs
    {
        private SettingEventType _eventType;

        private string _propertyName;

        private object _value;
    }

    public enum SettingEventType
    {
        PropertyChanged,
        Reset,
    }
}
