/*
 * Presenter contract for update state changes and run game results.
 */
using ZalvoMex.Services.GameJobs;

namespace ZalvoMex.Services.Presenters
{
    public interface IGameStatePresenter: IPresenter
    {
        void OnUpdateStateChanged(GameJobState state);
        void OnRunGameStateChanged(GameJobResult result);
    }
}
