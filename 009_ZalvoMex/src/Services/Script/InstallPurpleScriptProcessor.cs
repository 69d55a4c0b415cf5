using Formula.Core.Types;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using Newtonsoft.Json;
using System;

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
    }
}
