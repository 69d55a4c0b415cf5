using ZalvoMex.Models.GameCard;

namespace ZalvoMex.Models
{
    /// <summary>
    /// Game Card Background 변환 가능한 컨트롤 함수 제공
    /// </summary>
    public interface IGameCardBackgroundConvertibleControl
    {
        #region Properties

        /// <summary>
        /// 카드 정보
        /// </summary>
        CardItem CurrentCardItem { get; }

        #endregion Properties
    }
}
