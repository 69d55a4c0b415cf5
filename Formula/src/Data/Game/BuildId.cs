namespace Formula.Data.Game
{
    /// <summary>
    /// Identifier of a game build.
    /// </summary>
    public class BuildId
    {
        public BuildId(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public static BuildId FromValue(string value) => new BuildId(value);

        public override bool Equals(object obj) => obj is BuildId other && other.Value == Value;

        public override int GetHashCode() => Value?.GetHashCode() ?? 0;

        public override string ToString() => Value;
    }
}
