/*
 * Persisted alarm preferences. Each DataMember property raises a ReactiveUI change notification
 * only when its value really changes. SettingDefaultValue.Alarm supplies the defaults: alarms on,
 * shown at the bottom right.
 */
using Formula.Core;
using Formula.Domain;
using System.Runtime.Serialization;
using ReactiveUI;

namespace ZalvoMex.Models
{
    public class AlarmSetting : SettingObject
    {
        /// <summary>
        /// None until a value is loaded or set.
        /// </summary>
        private AlarmPosition _alarmPosition = AlarmPosition.None;
        private bool _useAlarm = false;

        [DataMember]
        public AlarmPosition AlarmPosition { get => _alarmPosition; set => this.RaiseAndSetIfChanged(ref _alarmPosition, value); }

        [DataMember]
        public bool UseAlarm { get => _useAlarm; set => this.RaiseAndSetIfChanged(ref _useAlarm, value); }

    }
}
