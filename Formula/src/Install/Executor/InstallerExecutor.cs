using System.Diagnostics;
using System.Threading.Tasks;

namespace Formula.Install.Executor
{
    /// <summary>
    /// Runs the installer as a process of its own, in its folder.
    /// </summary>
    public class InstallerExecutor : IInstallerExecutor
    {
        public Task<InstallerExecutionResult> ExecuteAsync(string fileName, string arguments, int maximumWaitSecond)
        {
            return Task.Run(() =>
            {
                var startInfo = new ProcessStartInfo(fileName, arguments ?? string.Empty)
                {
                    UseShellExecute = false,
                    WorkingDirectory = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(fileName)),
                };
                using (var process = Process.Start(startInfo))
                {
                    return process.WaitForExit(maximumWaitSecond * 1000)
                        ? new InstallerExecutionResult(process.ExitCode, false)
                        : new InstallerExecutionResult(0, true);
                }
            });
        }
    }
}
