using Newtonsoft.Json;

namespace ZalvoMex.Models.PurpleTalk
{
     /// <summary>
     /// Purple Talk 채팅룸에서 클릭하여 인게임 이동헤야 할 출처 정보
     /// </summary>
     public class FromInfo
     {
        #region Fields

        /// <summary>
        /// Same name as the layer in MoveInfo, but here it describes the source, not the target.
        /// </summary>
        private string _layer;

        #endregion
    }
}
