/*
 * Installs prerequisite packages one at a time, with a fresh InstallerExecutor for each, and
 * collects every result. Failures are reported and the run goes on, except for the fatal exit
 * code, which stops it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Formula.Install.Executor;
using Formula.Services.Log.Handlers;
using ZalvoMex.Exceptions;
using ZalvoMex.Services.Game;

namespace ZalvoMex.Services.Game
{
    public class RequirementPackageProvider : IRequirementPackageProvider
    {
        /// <summary>
        /// An installer that exits with this code aborts the whole run with an exception.
        /// </summary>
        private const int FatalErrorExitCode = -400;
        /// <summary>
        /// The wait handed to the executor for each installer: 180 seconds, three minutes.
        /// </summary>
        private const int RequirePackageMaximumWaitSecond = 180;

        private readonly ILogHandler _logHandler;

        /// <summary>
        /// Replaced for each package; only the latest executor is held.
        /// </summary>
        private IInstallerExecutor _installerExecutor;

        /// <summary>
        /// Set by ExitAsync: no further package starts.
        /// </summary>
        private bool _isExited;

        public RequirementPackageProvider(ILogHandler logHandler)
        {
            _logHandler = logHandler;
        }

        /// <summary>
        /// Runs each package's installer in turn and waits for it, at most
        /// RequirePackageMaximumWaitSecond; onStart and onComplete come around each. A package that
        /// fails goes to onFailure; the fatal exit code stops the rest with an exception.
        /// </summary>
        public async Task<IEnumerable<InstallerExecutionResult>> InstallAllAsync(PackageRequirementFileInfo[] installablePackages,
            Action onStart = null,
            Action<string, RequirementPackageException> onFailure = null,
            Action onComplete = null,
            CancellationToken? cancellationToken = null)
        {
            var results = new List<InstallerExecutionResult>();
            foreach (var package in installablePackages)
            {
                // Cancellation and ExitAsync are seen only between packages; an installer that is
                // already running is awaited to its end.
                cancellationToken?.ThrowIfCancellationRequested();
                if (_isExited)
                {
                    break;
                }

                onStart?.Invoke();
                _installerExecutor = new InstallerExecutor();
                var result = await _installerExecutor.ExecuteAsync(package.FilePath, package.PackageRequirement.Arguments, RequirePackageMaximumWaitSecond).ConfigureAwait(false);
                results.Add(result);
                _logHandler.Debug($"[RequirementPackageProvider] {package.FileName}: exit {result.ExitCode}, timed out {result.IsTimedOut}.");
                // Thrown before onComplete, so the caller gets no results list, only the exception
                // naming the package.
                if (result.ExitCode == FatalErrorExitCode)
                {
                    throw new RequirementPackageException(package.PackageRequirement.Name);
                }

                // A timeout or any nonzero code, for example 1, is reported, and the next package
                // still runs.
                if (result.IsTimedOut || result.ExitCode != 0)
                {
                    onFailure?.Invoke(package.PackageRequirement.Name, new RequirementPackageException(package.PackageRequirement.Name));
                }

                onComplete?.Invoke();
            }

            return results;
        }

        public Task ExitAsync()
        {
            // Only sets the flag; the returned task is already complete.
            _isExited = true;
            return Task.CompletedTask;
        }
    }
}
