using System;
using ZalvoMex.Core.Enums;

namespace ZalvoMex.Events
{
    /// <summary>
    /// 패스워드 상태 변경 이벤트 인자
    /// </summary>
    public class PasswordStatusChangedEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// All three values are readonly and fixed at construction.
        /// </summary>
        private readonly PasswordStatus _status;
        private readonly int _index;
        private readonly string _value;

        #endregion Fields
    }
}
