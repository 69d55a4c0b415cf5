namespace Formula.Core.Types
{
    /// <summary>
    /// The point at which a Purple script runs.
    /// </summary>
    public enum ScriptExecutionType
    {
        Install,
        Uninstall
    }
}
