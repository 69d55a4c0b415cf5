using System.Threading.Tasks;

namespace Formula.Install.Executor
{
    /// <summary>
    /// Runs an installer or uninstaller process and waits for it.
    /// </summary>
    public interface IInstallerExecutor
    {
        Task<InstallerExecutionResult> ExecuteAsync(string fileName, string arguments, int maximumWaitSecond);
    }
}
