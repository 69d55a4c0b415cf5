using System;
using System.Reflection;

namespace Formula.Core.Extensions
{
    /// <summary>
    /// Number and attribute helpers for enum-like values (flags and enum members).
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// 1 for true, 0 for false.
        /// </summary>
        public static int ToInt(this bool value)
        {
            return value ? 1 : 0;
        }

        public static long ToLong(this int value)
        {
            return value;
        }

        /// <summary>
        /// The <typeparamref name="T"/> attribute on the enum member, or null for a member without it or an undefined value.
        /// </summary>
        public static T GetAttribute<T>(this Enum value)
            where T : Attribute
        {
            return value.GetType()
                        .GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static)
                        ?.GetCustomAttribute<T>(false);
        }
    }
}
