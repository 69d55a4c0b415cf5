using System;

namespace Formula.Data.Game
{
    /// <summary>
    /// Identifier of a game group.
    /// </summary>
    public class GroupId : IComparable
    {
        public GroupId(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public static GroupId FromValue(string value) => new GroupId(value);

        public override bool Equals(object obj) => obj is GroupId other && other.Value == Value;

        public override int GetHashCode() => Value?.GetHashCode() ?? 0;

        public override string ToString() => Value;

        /// <summary>
        /// Groups are ordered by their values (the game order setting shows them so).
        /// </summary>
        public int CompareTo(object obj) => string.CompareOrdinal(Value, (obj as GroupId)?.Value);
    }
}
