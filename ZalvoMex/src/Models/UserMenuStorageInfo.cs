/*
 * Holds a user's top-level sequence of menu storage entries.
 */
using System.Collections.Generic;

namespace ZalvoMex.Models
{
    /// <summary>
    /// 사용자 MenuStorage 정보
    /// </summary>
    public class UserMenuStorageInfo
    {
        #region Fields

        private IEnumerable<MenuStorageInfo> _menus;

        #endregion Fields
    }
}
