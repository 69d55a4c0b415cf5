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
    }
}
