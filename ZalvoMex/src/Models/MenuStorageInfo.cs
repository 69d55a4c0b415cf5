/*
 * A menu storage entry whose _menus field holds child entries of the same type, so entries can
 * nest as a tree.
 */
using System.Collections.Generic;

namespace ZalvoMex.Models
{
    /// <summary>
    /// MenuStorage의 menu에 대한 하위 정보
    /// </summary>
    public class MenuStorageInfo
    {
        #region Fields

        private string _nc_recommend;

        private bool _noContent;

        private IEnumerable<string> _platformTypes;

        private IEnumerable<string> _keywords;

        private IEnumerable<MenuStorageInfo> _menus;

        #endregion Fields
    }
}
