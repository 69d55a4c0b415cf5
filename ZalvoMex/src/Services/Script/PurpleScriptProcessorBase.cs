/*
 * Base of the script processors: holds the script items and a logger for subclasses, tells whether
 * any item keeps the game's registry from being deleted, and turns path tokens into real folders.
 * Subclasses decide through CanExecute and Execute whether and how a script runs for a given
 * execution type.
 */
using System;
using System.Linq;
using Formula.Core.Types;
using Formula.Data.Game;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.Script
{
    internal abstract class PurpleScriptProcessorBase : IPurpleScriptProcessor
    {
        #region 내부 변수
        /// <summary>
        /// Tokens replaced by ResolvePath; string.Replace compares ordinally, so "%installdir%" in
        /// lower case stays unchanged.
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

        #region 생성자
        protected PurpleScriptProcessorBase(PurpleScriptItem[] scriptItems, ILogHandler logHandler)
        {
            _scriptItems = scriptItems;
            _logHandler = logHandler;
            // Both folders are read once, when the processor is built.
            _userMyDocumentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            _localApplicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }
        #endregion 생성자

        #region 프로퍼티
        /// <summary>
        /// True if at least one item sets the flag; false for an empty array.
        /// </summary>
        public bool IsPreventGameRegistryDeletion => _scriptItems.Any(x => x.PreventGameRegistryDeletion);

        protected PurpleScriptItem[] ScriptItems => _scriptItems;

        protected ILogHandler LogHandler => _logHandler;
        #endregion 프로퍼티

        #region 보호된 메서드
        /// <summary>
        /// 경로의 토큰을 실제 폴더로 바꿉니다.
        /// </summary>
        protected string ResolvePath(string path, PurpleScriptItem scriptItem)
        {
            // Example: "%INSTALLDIR%\data" with InstallDirectory "C:\Games\X" gives
            // "C:\Games\X\data"; a null path returns null, and trimming the base directory's
            // trailing slash avoids a doubled separator after "%PURPLEPATH%".
            return path?.Replace(InstallDir, scriptItem.InstallDirectory)
                       .Replace(UserMyDocs, _userMyDocumentsPath)
                       .Replace(LocalAppData, _localApplicationDataPath)
                       .Replace(PurplePath, AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/'));
        }
        #endregion 보호된 메서드

        #region 추상 메서드 구현
        public abstract bool CanExecute(ScriptExecutionType scriptExecutionType);
        public abstract void Execute(ScriptExecutionType scriptExecutionType);
		#endregion 추상 메서드 구현
    }
}
