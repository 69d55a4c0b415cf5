namespace Formula.Install.Executor
{
    /// <summary>
    /// Result of running an installer.
    /// </summary>
    public class InstallerExecutionResult
    {
        public InstallerExecutionResult(int exitCode, bool isTimedOut)
        {
            ExitCode = exitCode;
            IsTimedOut = isTimedOut;
        }

        /// <summary>
        /// The process's exit code; meaningless when it timed out.
        /// </summary>
        public int ExitCode { get; }

        /// <summary>
        /// The process had not ended when the wait ran out; it is left running.
        /// </summary>
        public bool IsTimedOut { get; }
    }
}
