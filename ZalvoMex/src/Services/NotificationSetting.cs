/*
 * Holds the user's alarm setting, on/off and toast position, loaded from the app setting service
 * on first read and written back through Save.
 */
using Formula.Storage;
using JetBrains.Annotations;
using Formula.Domain;
using ZalvoMex.Models;

namespace ZalvoMex.Services
{
    /// <summary>
    /// NotificationSetting 클래스입니다.
    /// </summary>
    public class NotificationSetting
    {
        private readonly AppSettingService _appSettingService;

        /// <summary>
        /// Set once the settings have been loaded.
        /// </summary>
        private bool _isInitialized;

        private AlarmSetting _alarmSetting;

        public NotificationSetting([NotNull] AppSettingService appSettingService)
        {
            _appSettingService = appSettingService;
        }

        /// <summary>
        /// Whether toasts are shown: the user's alarm setting.
        /// </summary>
        public bool IsEnabled => AlarmSetting.UseAlarm;

        public AlarmPosition Position => AlarmSetting.AlarmPosition;

        private AlarmSetting AlarmSetting
        {
            get
            {
                // Loaded once on first access; later reads return the same object, which Save
                // changes in place.
                if (!_isInitialized)
                {
                    _alarmSetting = _appSettingService.GetSetting<AlarmSetting>();
                    _isInitialized = true;
                }

                return _alarmSetting;
            }
        }

        public void Save(bool isEnabled, AlarmPosition position)
        {
            // Both values are set on the cached object before one save, so the stored setting
            // carries both.
            AlarmSetting.UseAlarm = isEnabled;
            AlarmSetting.AlarmPosition = position;
            _appSettingService.SaveSetting(AlarmSetting);
        }
    }
}
