using Formula.Exceptions;
using Formula.Install.Executor;
using Formula.Install.Packages;
using Formula.Services.Log.Handlers;
using ZalvoMex.Exceptions;
using ZalvoMex.Functions;
using ZalvoMex.Services.Game;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Runs prerequisite installers. FatalErrorExitCode marks a fatal failure, and a package is
    /// waited on for RequirePackageMaximumWaitSecond at most.
    /// </summary>
    public class RequirementPackageProvider : IRequirementPackageProvider
    {
        private const int FatalErrorExitCode = -400;
        private const int RequirePackageMaximumWaitSecond = 180;

        private readonly ILogHandler _logHandler;

        private IInstallerExecutor _installerExecutor;
    }
}
