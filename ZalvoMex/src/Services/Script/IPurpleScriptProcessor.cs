using Formula.Core.Types;

namespace ZalvoMex.Services.Script
{
    /// <summary>
    /// Runs install-time script items for one script execution type.
    /// </summary>
    internal interface IPurpleScriptProcessor
    {
        #region 프로퍼티
        /// <summary>
        /// When true, the game's registry entries are kept.
        /// </summary>
        bool IsPreventGameRegistryDeletion { get; }
        #endregion 프로퍼티

        #region 퍼블릭 메서드
        /// <summary>
        /// 스크립트를 실행할 수 있는지를 확인합니다.
        /// </summary>
        /// <param name="scriptExecutionType">스크립트 실행 타입입니다.</param>
        /// <returns>실행 가능여부를 반환합니다.</returns>
        bool CanExecute(ScriptExecutionType scriptExecutionType);

        /// <summary>
        /// 스크립트를 실행합니다.
        /// </summary>
        /// <param name="scriptExecutionType">스크립트 실행 타입입니다.</param>
        void Execute(ScriptExecutionType scriptExecutionType);
        #endregion 퍼블릭 메서드
    }
}
