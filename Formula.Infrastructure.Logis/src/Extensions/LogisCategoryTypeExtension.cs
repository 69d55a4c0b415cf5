/*
 * Reads the id and name attached to a category value, falling back to those on UnKnown, or to
 * built-in literals when UnKnown carries none.
 */
using Formula.Core.Extensions;
using Formula.Infrastructure.Logis.Attributes;
using Formula.Infrastructure.Logis.Models;

namespace Formula.Infrastructure.Logis.Extensions
{
    public static class LogisCategoryTypeExtension
    {
        public static int GetId(
            this LogisCategoryType logisCategoryType
        )
        {
            // Login yields 12002, and a lookup that returns null yields the UnKnown id, 12999.
            return GetAttribute(logisCategoryType)?.Id ?? _defaultId;
        }
        
        public static string GetName(
            this LogisCategoryType logisCategoryType
        )
        {
            return GetAttribute(logisCategoryType)?.Name ?? _defaultName;
        }
        
        private static LogisCategoryDetailAttribute GetAttribute(
            LogisCategoryType logisCategoryType
        )
        {
            return logisCategoryType.GetAttribute<LogisCategoryDetailAttribute>();
        }

        /// <summary>
        /// Must stay above the two fields below, because static initializers run in text order and
        /// moving it lower would leave it null there.
        /// </summary>
        private static readonly LogisCategoryDetailAttribute _defaultCategory =
            LogisCategoryType.UnKnown.GetAttribute<LogisCategoryDetailAttribute>();

        private static readonly int _defaultId = _defaultCategory?.Id ?? 12999;

        private static readonly string _defaultName = _defaultCategory?.Name ?? "lcUnknown";
    }
}
