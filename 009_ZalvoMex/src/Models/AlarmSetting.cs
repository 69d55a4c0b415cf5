using Formula.Core;
using Formula.Domain;

namespace ZalvoMex.Models
{
    public class AlarmSetting : SettingObject
    {
        /// <summary>
        /// None until a value is loaded or set.
        /// </summary>
        private AlarmPosition _alarmPosition = AlarmPosition.None;
        private bool _useAlarm = false;

    }
}
