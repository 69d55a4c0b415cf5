namespace ZalvoMex.Models
{
    /// <summary>
    /// Index급 스토어 메뉴 (비 UI)
    /// </summary>
    public class PurpleStoreMenuItem : PurpleBadgedMenuItem
    {
        #region Field

        /// <summary>
        /// 스토어 UI에 보일 Index(순서)
        /// </summary>
        private long _displayIndex;
        #endregion
    }
}
