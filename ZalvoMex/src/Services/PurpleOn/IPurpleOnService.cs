/*
 * Declares the companion link: starting its proxy and agent, reporting progress, writing sign-in
 * results, and sending game answers, language and auto-run settings. PurpleOnPresenter checks
 * IsConnected before each report, and ProgressChanged takes the user id, game id, stepped progress
 * and control type.
 */
using System.Threading.Tasks;
using Formula.Agents.PurpleOn.Models;
using ZalvoMex.Services.GameJobs;

namespace ZalvoMex.Services.PurpleOn
{
    public interface IPurpleOnService
    {
        bool IsConnected { get; }
        void StartProxy();
        void StartAgent();
        void RestartAgent();
        void ProgressChanged(string userId, string gameId, int progress, GameControlType gameControlType);
        void WriteSignInResult(PurpleRunStatus status);
        void WriteAlready();
        Task RefreshAgentStatusAsync();
        void SendGameResponse(GameControlRequest request, GameStateResult stateResult, PurpleOnResponseCode code, string logKey);
        void SendGameUpdateResponse(GameControlRequest request, GameStateResult stateResult, string logKey);
        void SendPurpleLanguage(string languageCode);
        void SendPurpleOnAutoRun(bool isPurpleOnAutoRun);
        void UpdateSupportPurpleOnGames();
    }
}
