using Newtonsoft.Json;

namespace ZalvoMex.Models.GameUsers
{
    /// <summary>
    /// 리니지2M 의 게임 유저 캐릭터
    /// </summary>
    public class L2MGameUserCharacter : GameUserCharacter
    {
        // The class id is GameUserCharacter's own _classId: it is not declared again here.
    }
}
