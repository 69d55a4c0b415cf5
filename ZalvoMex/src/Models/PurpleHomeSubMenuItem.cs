namespace ZalvoMex.Models
{
    /// <summary>
    /// Purple Home 좌측 서브 메뉴 용도의 PurpleMengItem
    /// kind = home 일 때 사용
    /// </summary>
    public class PurpleHomeSubMenuItem : PurpleBadgedMenuItem
    {
        #region Field

        /// <summary>
        /// 상위 버튼
        /// </summary>
        private readonly PurpleHomeMenuItem _parentButton;

        /// <summary>
        /// 이벤트 페이지 URL
        /// </summary>
        private string _eventPageUrl;

        /// <summary>
        /// 할인 정보 URL
        /// </summary>
        private string _discountInfoUrl;

        #endregion
    }
}
