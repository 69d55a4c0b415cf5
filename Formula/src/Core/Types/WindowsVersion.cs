namespace Formula.Core.Types
{
    /// <summary>
    /// A Windows version, as a game requires it.
    /// </summary>
    public enum WindowsVersion
    {
    }
}
