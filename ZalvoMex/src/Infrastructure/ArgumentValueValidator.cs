/*
 * Accepts an argument only when it has at most 4096 characters, all of them letters, digits,
 * dashes, dots, plus signs, equals signs or spaces; an empty string passes.
 */
using System.Text.RegularExpressions;
using ZalvoMex.Properties;

namespace ZalvoMex.Infrastructure
{
    public static class ArgumentValueValidator
    {
        private const int MaxValueLength = 4096;

        private static readonly Regex _safeValue = new Regex(
            @"^[\p{L}\p{N}\p{Pd}\.\+=\ ]*$",
            RegexOptions.Compiled | RegexOptions.ExplicitCapture | RegexOptions.CultureInvariant);

        public static bool IsValid(string value)
        {
            return value.Length <= MaxValueLength && _safeValue.IsMatch(value);
        }
    }
}
