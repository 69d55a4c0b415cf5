using Formula.Domain;

namespace ZalvoMex.Events
{
    /// <summary>
    /// 키패드 변경 중 이벤트 인자
    /// </summary>
    public class KeyPadChangingEventArgs
    {
        #region Fields

        private readonly ShortcutKey _shortcutKey;
        /// <summary>
        /// Mutable, unlike the shortcut key, so it can change after the args are created.
        /// </summary>
        private bool _cancel;

        #endregion Fields
    }
}
