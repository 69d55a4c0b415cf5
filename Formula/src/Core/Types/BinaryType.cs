namespace Formula.Core.Types
{
    /// <summary>
    /// Architecture of a binary or of its uninstall registry entry.
    /// </summary>
    public enum BinaryType
    {
    }
}
