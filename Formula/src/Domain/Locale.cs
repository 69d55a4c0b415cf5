using System;

namespace Formula.Domain
{
    /// <summary>
    /// A content locale, named by its culture name (for example "ko-KR"); locales of the same
    /// name are equal, so they can key the region settings.
    /// </summary>
    public sealed class Locale : IEquatable<Locale>
    {
        public Locale(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool Equals(Locale other) => other != null && string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => Equals(obj as Locale);

        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Name ?? string.Empty);
    }
}
