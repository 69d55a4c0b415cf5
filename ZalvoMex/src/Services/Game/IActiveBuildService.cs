using Formula.Data.Game;

namespace ZalvoMex.Services.Game
{

    /// <summary>
    /// 게임코드에 해당하는 액티브 정보를 가져오는 매니저
    /// </summary>
    public interface IActiveBuildService
    {
        /// <summary>
        /// Sends active build info for the given game code.
        /// </summary>
        void SendActiveBuild(string gameCode);
    }
}
