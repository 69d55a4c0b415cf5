/*
 * Default general setting for the internet cafe case: English, with games installed on the first
 * drive that Environment.GetLogicalDrives lists.
 */
using Formula.Core;
using Formula.Domain;
using ZalvoMex.Models;
using System;

namespace ZalvoMex.Infrastructure
{
    public static class InternetCafeSettingDefaultValue
    {
        public static readonly GeneralSetting General = new GeneralSetting
        {
            GameInstallPath = Environment.GetLogicalDrives()[0],
            AppLanguage = AppLanguage.English,
        };
    }
}
