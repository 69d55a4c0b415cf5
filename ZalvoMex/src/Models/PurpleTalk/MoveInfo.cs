namespace ZalvoMex.Models.PurpleTalk
{
    /// <summary>
    /// Purple Talk 채팅룸에서 클릭하여 인게임 이동해야 할 대상 정보
    /// </summary>
    public class MoveInfo
    {
        #region Fields

        /// <summary>
        /// Layer, spot and url together describe the target; all three are mutable strings.
        /// </summary>
        private string _layer;

        private string _spot;

        private string _url;

        #endregion
    }
}
