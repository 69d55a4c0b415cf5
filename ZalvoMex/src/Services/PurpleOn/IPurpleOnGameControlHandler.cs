/*
 * Declares handling a game control request and answering it; both answers take the request, the
 * game state result and a log key.
 */
using Formula.Agents.PurpleOn.Models;
using ZalvoMex.Services.GameJobs;

namespace ZalvoMex.Services.PurpleOn
{
    public interface IPurpleOnGameControlHandler
    {
        void HandleGameControlMessage(GameControlRequest request);
        void SendGameResponse(GameControlRequest request, GameStateResult stateResult, PurpleOnResponseCode code, string logKey);
        void SendGameUpdateResponse(GameControlRequest request, GameStateResult stateResult, string logKey);
        void ClearWorkingRequests();
    }
}
