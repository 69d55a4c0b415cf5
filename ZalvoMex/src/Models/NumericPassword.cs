using System.Collections.ObjectModel;
using System.Linq;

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

        /// <summary>
        /// size자리의 빈 패스워드; 첫 자리가 입력을 기다린다.
        /// </summary>
        public NumericPassword(int size, int? initValue = null)
        {
            _size = size;
            _initValue = initValue;
            _lock = new object();
            for (var i = 0; i < size; i++)
                Add(initValue);
            ClearAll();
        }

        /// <summary>
        /// 다음에 입력될 자리.
        /// </summary>
        public int CurrentIndex => _currentIndex;

        public bool IsComplete => _currentIndex == _size;

        /// <summary>
        /// 입력 대기 자리에 숫자를 넣고 다음 자리로 간다; 다 찼으면 false.
        /// </summary>
        public bool Fill(int digit)
        {
            lock (_lock)
            {
                if (IsComplete)
                    return false;

                this[_currentIndex++] = digit;
                if (!IsComplete)
                    this[_currentIndex] = WaitingValue;
                return true;
            }
        }

        /// <summary>
        /// 마지막 숫자를 지운다; 비어 있으면 false.
        /// </summary>
        public bool ClearLast()
        {
            lock (_lock)
            {
                if (_currentIndex == 0)
                    return false;

                if (!IsComplete)
                    this[_currentIndex] = _initValue;
                this[--_currentIndex] = WaitingValue;
                return true;
            }
        }

        public void ClearAll()
        {
            lock (_lock)
            {
                for (var i = 0; i < _size; i++)
                    this[i] = _initValue;
                _currentIndex = 0;
                if (_size > 0)
                    this[0] = WaitingValue;
            }
        }

        /// <summary>
        /// 입력된 숫자들.
        /// </summary>
        public override string ToString() => string.Concat(this.Take(_currentIndex));
    }
}
