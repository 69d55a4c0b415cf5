/*
 * Holds one shared default instance per setting type, each built once when the class is first
 * used.
 */
using Formula.Core;
using Formula.Core.Extensions;
using Formula.Data.Game;
using Formula.Domain;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using System;

namespace ZalvoMex.Infrastructure
{
    public static class SettingDefaultValue
    {
        /// <summary>
        /// The install path is the first root that GetLogicalDrives returns, such as C:\, read when
        /// the class initialises.
        /// </summary>
        public static readonly GeneralSetting General = new GeneralSetting
        {
            GameInstallPath = Environment.GetLogicalDrives()[0],
            AppLanguage = AppLanguage.English,
        };

        /// <summary>
        /// Alarms are on by default and show at the bottom right.
        /// </summary>
        public static readonly AlarmSetting Alarm = new AlarmSetting
        {
            AlarmPosition = AlarmPosition.BottomRight,
            UseAlarm = true,
        };

        public static readonly GameSetting Game = new GameSetting
        {
        };

        public static readonly UserSetting User = new UserSetting
        {
        };

        public static readonly UserGameGroupSetting UserGameGroup = new UserGameGroupSetting
        {
        };

        /// <summary>
        /// Input mapping is off by default.
        /// </summary>
        public static readonly ControllerSetting Controller = new ControllerSetting
        {
            IsEnableInputMapping = false
        };
    }
}
