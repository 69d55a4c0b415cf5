/*
 * Declares the answers to game control requests; the first four each take the request, the generic
 * one sends a result of any type, and none takes a log key.
 */
using ZalvoMex.Services.GameJobs;
using Formula.Agents.PurpleOn.Models;

namespace ZalvoMex.Services.PurpleOn
{
    public interface IPurpleOnResponseSender
    {
        void SendGameResponse(GameControlRequest request, GameStateResult stateResult, PurpleOnResponseCode code);
        void SendGameUpdateResponse(GameControlRequest request, GameStateResult stateResult);
        void SendUpdateCheckResponse(GameControlRequest request, GameStateResult stateResult);
        void SendGameControlResponse(GameControlRequest request, PurpleOnResponseCode reason);
        void SendControlResponse<T>(T result);
    }
}
