using Formula.Core;
using ZalvoMex.Models;
using System;

namespace ZalvoMex.Infrastructure
{
    public static class InternetCafeSettingDefaultValue
    {
        /// <summary>
        /// The first logical drive, often C:\, is the default; there is no fallback when the list
        /// is empty.
        /// </summary>
        public static readonly GeneralSetting General = new GeneralSetting
        {
            DefaultDrive = Environment.GetLogicalDrives()[0],
            LanguageType = LanguageType.English,
        };
    }
}
