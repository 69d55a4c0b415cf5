using Formula.Core.Types;
using Formula.Data.Game;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.Script
{
    /// <summary>
    /// Shared base for script processors; it holds the script items and resolves path tokens.
    /// </summary>
    internal abstract class PurpleScriptProcessorBase : IPurpleScriptProcessor
    {
        #region 내부 변수
        /// <summary>
        /// Placeholder tokens in script paths that are replaced with real folders; My Documents and
        /// local app data are resolved once in the constructor.
        /// </summary>
        private const string InstallDir = "%INSTALLDIR%";
        private const string UserMyDocs = "%USER_MYDOCS%";
        private const string LocalAppData = "%LOCALAPPDATA%";
        private const string PurplePath = "%PURPLEPATH%";

        private readonly PurpleScriptItem[] _scriptItems;
        private readonly ILogHandler _logHandler;
        private readonly string _userMyDocumentsPath;
        private readonly string _localApplicationDataPath;
        #endregion 내부 변수

        #region 추상 메서드 구현
        public abstract bool CanExecute(ScriptExecutionType scriptExecutionType);
        public abstract void Execute(ScriptExecutionType scriptExecutionType);
		#endregion 추상 메서드 구현
    }
}
