using Newtonsoft.Json;

namespace ZalvoMex.Models.PurpleTalk
{
    /// <summary>
    /// Purple Talk 채팅룸에서 클릭하여 인게임 이동헤야 할 캐릭터 정보
    /// </summary>
    public class CharacterInfo
    {
        #region Fields

        /// <summary>
        /// The only field this model holds, kept as a string.
        /// </summary>
        private string _serverId;

        #endregion
    }
}
