using System.Collections.ObjectModel;

namespace ZalvoMex.Models
{
    /// <summary>
    /// 숫자 패스워드를 담기 위한 자료구조.
    /// null은 비어 있는 자리를 의미함.
    /// </summary>
    public class NumericPassword : ObservableCollection<int?>
    {
        #region Constants

        /// <summary>
        /// 입력 대기 상태를 나타내는 Value
        /// </summary>
        private const int WaitingValue = -1;

        #endregion Constants

        #region Fields

        /// <summary>
        /// Nullable, in line with the class rule that null marks an empty slot.
        /// </summary>
        private readonly int? _initValue;
        private readonly object _lock;
        /// <summary>
        /// Readonly, so the number of slots is fixed per instance.
        /// </summary>
        private readonly int _size;

        private int _currentIndex;

        #endregion Fields
    }
}
