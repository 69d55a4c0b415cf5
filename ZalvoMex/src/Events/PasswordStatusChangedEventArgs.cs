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

        public PasswordStatusChangedEventArgs(PasswordStatus status, int index, string value)
        {
            _status = status;
            _index = index;
            _value = value;
        }

        public PasswordStatus Status => _status;

        /// <summary>
        /// 바뀐 자리.
        /// </summary>
        public int Index => _index;

        /// <summary>
        /// 입력된 숫자, 완료면 패스워드 전체.
        /// </summary>
        public string Value => _value;
    }
}
