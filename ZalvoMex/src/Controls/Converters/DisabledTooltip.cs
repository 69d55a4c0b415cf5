using System.Linq;

namespace ZalvoMex.Controls.Converters
{
    /// <summary>
    /// The text of the tooltips that tell why a game button is disabled.
    /// </summary>
    internal static class DisabledTooltip
    {
        /// <summary>
        /// The message of each (condition, message) pair whose condition is true, one a line,
        /// each after the mark.
        /// </summary>
        public static string Join(object[] values, string mark)
        {
            var lines = Enumerable.Range(0, values.Length / 2)
                                  .Where(i => values[2 * i] is bool disabled && disabled)
                                  .Select(i => $"{mark} {values[2 * i + 1]}".Trim());
            return string.Join("\n", lines);
        }
    }
}
