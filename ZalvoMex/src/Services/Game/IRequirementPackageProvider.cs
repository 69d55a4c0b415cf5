/*
 * Runs downloaded package installers one by one, with optional start, failure and completion
 * callbacks; ExitAsync stops further packages from starting.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Formula.Install.Executor;
using ZalvoMex.Exceptions;

namespace ZalvoMex.Services.Game
{
    public interface IRequirementPackageProvider
    {
        Task<IEnumerable<InstallerExecutionResult>> InstallAllAsync(PackageRequirementFileInfo[] installablePackages,
            Action onStart = null,
            Action<string, RequirementPackageException> onFailure = null,
            Action onComplete = null,
            CancellationToken? cancellationToken = null);

        Task ExitAsync();
    }
}
