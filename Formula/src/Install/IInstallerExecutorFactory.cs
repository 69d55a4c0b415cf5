using Formula.Install.Executor;

namespace Formula.Install
{
    /// <summary>
    /// Gives an executor for each installer or uninstaller run.
    /// </summary>
    public interface IInstallerExecutorFactory
    {
        IInstallerExecutor Create();
    }
}
