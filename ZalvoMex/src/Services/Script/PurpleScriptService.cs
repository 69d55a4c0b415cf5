/*
 * Looks for script files in a game's install folder and, when they hold items for the requested
 * execution type, issues a ticket bound to a processor built from those items. The caller checks
 * first with a GetCanExecute method and later runs the items with the ticket. The items read at
 * check time are the ones executed, even if the files change in between. Both steps run on the
 * thread pool, and their failures surface as faulted tasks.
 */
using Formula.Core.Extensions;
using Formula.Core.Handlers;
using Formula.Core.Types;
using Formula.Data.Game;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using Newtonsoft.Json;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.UpdateSystem;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Script
{
    /// <summary>
    /// Finds script files for a game and keeps one processor per issued ticket.
    /// </summary>
    public sealed class PurpleScriptService : IPurpleScriptService
    {
        #region 내부 변수

        /// <summary>
        /// Only files matching *.pisf are treated as scripts.
        /// </summary>
        private const string ScriptFilePattern = "*.pisf";
        private readonly ILogHandler _logHandler;
        private readonly IUpdateInfoChecker _updateInfoChecker;
        /// <summary>
        /// Ticket-to-processor map; it is concurrent so installs can run in parallel.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, IPurpleScriptProcessor> _installationManager = [];
        #endregion 내부 변수

        #region 생성자
        public PurpleScriptService(IUpdateInfoChecker updateInfoChecker, ILogHandler logHandler)
        {
            _updateInfoChecker = updateInfoChecker;
            _logHandler = logHandler;
        }
        #endregion 생성자

        #region 퍼블릭 메서드
        public Task<Guid?> GetCanExecuteInstallationAsync(GameInfo gameInfo) => GetCanExecuteAsync(gameInfo, ScriptExecutionType.Install);

        public Task<Guid?> GetCanExecuteUninstallationAsync(GameInfo gameInfo) => GetCanExecuteAsync(gameInfo, ScriptExecutionType.Uninstall);

        /// <summary>
        /// An unknown ticket gives false.
        /// </summary>
        public bool GetIsPreventGameRegistryDeletion(Guid ticket) => _installationManager.TryGetValue(ticket, out var processor) && processor.IsPreventGameRegistryDeletion;

        public Task ExecuteInstallScriptAsync(Guid ticket) => ExecuteAsync(ticket, ScriptExecutionType.Install);

        public Task ExecuteUninstallScriptAsync(Guid ticket) => ExecuteAsync(ticket, ScriptExecutionType.Uninstall);
        #endregion 퍼블릭 메서드

        #region 내부 메서드
        /// <summary>
        /// 게임 폴더의 스크립트 파일을 읽고, 실행할 항목이 있으면 티켓을 발급합니다.
        /// </summary>
        private Task<Guid?> GetCanExecuteAsync(GameInfo gameInfo, ScriptExecutionType scriptExecutionType)
        {
            return Task.Run(() =>
            {
                // Null game info, update info or directory, or a folder that does not exist, gives
                // no ticket.
                var installDirectory = gameInfo?.UpdateInfo?.TargetDirectory;
                // The cast in the return below fixes the lambda's return type as Guid?, so the
                // later bare null and Guid returns fit it.
                if (string.IsNullOrEmpty(installDirectory) || !Directory.Exists(installDirectory))
                    return (Guid?)null;

                // Only the top folder is searched. Each file holds a JSON array; a file whose
                // content is null yields no items, and malformed JSON throws and faults the task.
                var scriptItems = Directory.GetFiles(installDirectory, ScriptFilePattern)
                                           .SelectMany(x => JsonConvert.DeserializeObject<PurpleScriptItem[]>(File.ReadAllText(x)) ?? [])
                                           .ToArray();
                // Stored on each item so ResolvePath can replace %INSTALLDIR% with this folder.
                foreach (var scriptItem in scriptItems)
                    scriptItem.InstallDirectory = installDirectory;

                var processor = new InstallPurpleScriptProcessor(scriptItems, _logHandler);
                // No matching item, including having no script file at all, gives no ticket.
                if (!processor.CanExecute(scriptExecutionType))
                    return null;

                var ticket = Guid.NewGuid();
                // A fresh Guid per check, so checking the same game twice gives two tickets, each
                // with its own processor.
                _installationManager[ticket] = processor;
                _logHandler.Debug($"Purple script {scriptExecutionType} ticket {ticket} for {gameInfo.GameId}: {scriptItems.Length} item(s)");
                return ticket;
            });
        }

        /// <summary>
        /// 티켓의 스크립트를 실행합니다. 실패한 항목의 예외는 호출자에게 전달됩니다.
        /// </summary>
        private Task ExecuteAsync(Guid ticket, ScriptExecutionType scriptExecutionType)
        {
            return Task.Run(() =>
            {
                // An unknown ticket faults the task with InvalidOperationException.
                if (!_installationManager.TryGetValue(ticket, out var processor))
                    throw new InvalidOperationException($"Unknown Purple script ticket {ticket}.");
                try
                {
                    processor.Execute(scriptExecutionType);
                }
                catch (Exception ex)
                {
                    _logHandler.WriteError($"Purple script {scriptExecutionType} ticket {ticket} failed: {ex.Message}");
                    // A bare throw keeps the original stack, so the caller sees where the item
                    // failed.
                    throw;
                }
            });
        }
        #endregion 내부 메서드
    }
}
