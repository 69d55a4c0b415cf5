using Formula.Install.Executor;

namespace Formula.Install
{
    public class InstallerExecutorFactory : IInstallerExecutorFactory
    {
        public IInstallerExecutor Create() => new InstallerExecutor();
    }
}
