namespace Formula.Install.Executor
{
    /// <summary>
    /// Result of running an installer.
    /// </summary>
    public class InstallerExecutionResult
    {
    }
}
