/*
 * Runs the script items of one execution type in their listed order. Each item can set a registry
 * flag and run an external program, and the first failure stops the run with an exception. Keys,
 * paths and arguments go through the base class's ResolvePath first.
 */
using Formula.Core.Types;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Linq;

namespace ZalvoMex.Services.Script
{
    /// <summary>
    /// 실제 실행에 대한 PurpleScriptProcessorBase입니다.
    /// </summary>
    internal sealed class InstallPurpleScriptProcessor(PurpleScriptItem[] scriptItems, ILogHandler logHandler) : PurpleScriptProcessorBase(scriptItems, logHandler)
    {
        #region 내부 변수

        /// <summary>
        /// Value written when a flag is set.
        /// </summary>
        private const int SetFlagValue = 1;
        /// <summary>
        /// An external process counts as successful only when it exits with 0.
        /// </summary>
        private const int SuccessExitCode = 0;
        /// <summary>
        /// External processes are allowed 15 seconds by default.
        /// </summary>
        private readonly TimeSpan _defaultExternalProcessTimeout = TimeSpan.FromSeconds(15);
        #endregion 내부 변수

        #region 추상 메서드 구현
        /// <summary>
        /// True when at least one item has this type; an empty item list gives false.
        /// </summary>
        public override bool CanExecute(ScriptExecutionType scriptExecutionType) => ScriptItems.Any(x => x.ExecutionType == scriptExecutionType);

        /// <summary>
        /// 실행 타입의 항목을 차례로 실행합니다. 제한 시간 안에 0으로 끝나지 않은 프로세스는 예외를 던집니다.
        /// </summary>
        public override void Execute(ScriptExecutionType scriptExecutionType)
        {
            // An exception from any item ends the loop, so the later items of the same type do not
            // run.
            foreach (var scriptItem in ScriptItems.Where(x => x.ExecutionType == scriptExecutionType))
            {
                LogHandler.Debug($"Purple script {scriptExecutionType}: {JsonConvert.SerializeObject(scriptItem)}");
                // When an item has both, the registry flag is set before the process runs.
                // Registry.SetValue needs the key to begin with a root name such as
                // HKEY_CURRENT_USER and creates the key when it is missing; the value written is
                // the DWORD 1.
                if (!string.IsNullOrEmpty(scriptItem.RegistryKey))
                    Registry.SetValue(ResolvePath(scriptItem.RegistryKey, scriptItem), scriptItem.RegistryValueName, SetFlagValue, RegistryValueKind.DWord);
                if (!string.IsNullOrEmpty(scriptItem.FilePath))
                    RunExternalProcess(scriptItem);
            }
        }
        #endregion 추상 메서드 구현

        #region 내부 메서드
        private void RunExternalProcess(PurpleScriptItem scriptItem)
        {
            // Example: TimeoutSeconds 30 gives 30 s, while 0 or a negative value falls back to the
            // 15-second default.
            var timeout = scriptItem.TimeoutSeconds > 0 ? TimeSpan.FromSeconds(scriptItem.TimeoutSeconds) : _defaultExternalProcessTimeout;
            // With UseShellExecute off, FilePath must resolve to a program file; null arguments
            // become an empty string.
            using (var process = Process.Start(new ProcessStartInfo(ResolvePath(scriptItem.FilePath, scriptItem), ResolvePath(scriptItem.Arguments, scriptItem) ?? string.Empty) { UseShellExecute = false }))
            {
                if (!process.WaitForExit((int)timeout.TotalMilliseconds))
                {
                    // The process is killed before the exception is thrown, so it does not go on
                    // running after the timeout.
                    process.Kill();
                    throw new TimeoutException($"Purple script process {scriptItem.FilePath} did not end within {timeout.TotalSeconds} s.");
                }
                if (process.ExitCode != SuccessExitCode)
                    throw new InvalidOperationException($"Purple script process {scriptItem.FilePath} exited with {process.ExitCode}.");
            }
        }
        #endregion 내부 메서드
    }
}
