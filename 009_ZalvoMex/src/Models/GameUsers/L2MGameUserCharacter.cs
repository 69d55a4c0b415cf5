using Newtonsoft.Json;

namespace ZalvoMex.Models.GameUsers
{
    /// <summary>
    /// 리니지2M 의 게임 유저 캐릭터
    /// </summary>
    public class L2MGameUserCharacter : GameUserCharacter
    {
        #region Field

        /// <summary>
        /// The only field this class adds to GameUserCharacter, held as a string.
        /// </summary>
        private string _classId;

        #endregion
    }
}
