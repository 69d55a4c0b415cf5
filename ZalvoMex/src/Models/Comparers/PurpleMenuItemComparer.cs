using System;
using System.Collections.Generic;

namespace ZalvoMex.Models.Comparers 
{
    /// <summary>
    /// PurpleMenuItem IEqualityComparer
    /// </summary>
    public class PurpleMenuItemComparer : IEqualityComparer<PurpleMenuItem>
    {
        #region Fields

        /// <summary>
        /// key selector
        /// </summary>
        private readonly Func<PurpleMenuItem, string> _keySelector;

        #endregion Fields

        public PurpleMenuItemComparer(Func<PurpleMenuItem, string> keySelector)
        {
            _keySelector = keySelector;
        }

        /// <summary>
        /// Two items are equal when the key selector gives both the same key.
        /// </summary>
        public bool Equals(PurpleMenuItem x, PurpleMenuItem y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return _keySelector(x) == _keySelector(y);
        }

        public int GetHashCode(PurpleMenuItem obj) => _keySelector(obj)?.GetHashCode() ?? 0;
    }
}
