using Newtonsoft.Json;

namespace ZalvoMex.Models.PurpleTalk
{
    /// <summary>
    /// Next 클릭 요청을 호스팅하기 위한 모델
    /// </summary>
	public class PurpleTalkGoToInfo
    {
        #region Fields

        private string _gameCode;

        private string _channelName;
        
        /// <summary>
        /// Nests the move, character and source parts of a click.
        /// </summary>
        private PurpleTalkParameter _purpletalkParam;

        #endregion
    }
}
