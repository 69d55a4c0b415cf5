using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace PurpleStyles.Controls
{
    /// <summary>
    /// Gives PackIconLauncher the data of each PackIconLauncherKind: the drawing key written in the
    /// member's Description, taken exactly as written (case kept). None is left out, since it
    /// means "no icon" and its Description is display text.
    /// </summary>
    public static class PackIconLauncherDataFactory
    {
        public static IDictionary<PackIconLauncherKind, string> Create()
        {
            return typeof(PackIconLauncherKind)
                .GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(field => (PackIconLauncherKind)field.GetValue(null) != PackIconLauncherKind.None)
                .ToDictionary(
                    field => (PackIconLauncherKind)field.GetValue(null),
                    field => field.GetCustomAttribute<DescriptionAttribute>().Description);
        }
    }
}
