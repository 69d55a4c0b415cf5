/*
 * Maps game-related log payloads onto the generic columns of a log record. The constructor
 * registers seventeen handlers under the Game category, one per LogisLogKeys key. Each handler
 * reads fields from a GamePayload with null-conditional access, so a null payload writes nulls
 * instead of throwing. It then passes those values, by column name, to the private SetLogisLogData
 * wrapper at the end, which forwards them to the base method's numeric, text, room and target
 * parameters. The same column can hold different fields under different keys (text7 carries UserId
 * for sub-user events and ActionUserId for run events), so a record's columns can only be read
 * correctly by knowing its key.
 */
using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Core.Extensions;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;

namespace Formula.Infrastructure.Logis.Mappings.Definitions
{
    /// <summary>
    /// Every handler here has the signature (GamePayload, LogisLogBase, LogisContext), which
    /// matches the payload type given to the generic base.
    /// </summary>
    public class GameDefinition : LogisCategoryDefinitionBase<GamePayload>
    {
        /// <summary>
        /// The base constructor runs before this body, so the Game category is already set when the
        /// Register calls below execute.
        /// </summary>
        public GameDefinition() : base(LogisDefinitionCategory.Game)
        {
            // Each key is paired with one handler method from this class; adding a log key means
            // adding a handler below and a Register line here.
            Register(LogisLogKeys.RunGameStarted, RunGameStarted);
            Register(LogisLogKeys.RunGameStopped, RunGameStopped);
            Register(LogisLogKeys.PurpleZoneLoaded, PurpleZoneLoaded);
            // AddSubUser and RemoveSubUser fill the same single column from the same field, so
            // their column content looks alike.
            Register(LogisLogKeys.AddSubUser, AddSubUser);
            Register(LogisLogKeys.RemoveSubUser, RemoveSubUser);
            Register(LogisLogKeys.BrowseDuplicatedAuthToken, BrowseDuplicatedAuthToken);
            Register(LogisLogKeys.CloudSaveFileUploadFailed, CloudSaveFileUploadFailed);
            Register(LogisLogKeys.GameMonitored, GameMonitored);
            Register(LogisLogKeys.Identification, Identification);
            Register(LogisLogKeys.InvalidUserProfile, InvalidUserProfile);
            Register(LogisLogKeys.NotifyPlayEnded, NotifyPlayEnded);
            Register(LogisLogKeys.RedistInstallationResult, RedistInstallationResult);
            Register(LogisLogKeys.RedistInstallationFailure, RedistInstallationFailure);
            Register(LogisLogKeys.ResumeProcessError, ResumeProcessError);
            Register(LogisLogKeys.ResumeProcessStarted, ResumeProcessStarted);
            Register(LogisLogKeys.RunProcessStarted, RunProcessStarted);
            Register(LogisLogKeys.RunProcessCompleted, RunProcessCompleted);
        }


        /// <summary>
        /// RunGameStarted 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void RunGameStarted(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            // This is the only handler that fills enumV1 and text15; every other handler leaves
            // both null.
            long? enumerationValue = payload?.BinaryType;
            string gameId = payload?.GameId;
            string actionUserId = payload?.ActionUserId;
            string appGroupCode = payload?.AppGroupCode;
            // With a null payload, playCount and userAge are null too, so number1 and number2 are
            // written as null rather than zero.
            long? playCount = payload?.PlayCount;
            long? userAge = payload?.UserAge;
            string osVersion = payload?.OsVersion;
            string osName = payload?.OsName;
            string userCountryCode = payload?.UserCountryCode;
            string userProfileState = payload?.UserProfileState;

            // UserCountryCode goes to column text5, GameId to text6, OsVersion to text1 and
            // UserProfileState to text15.
            SetLogisLogData(ref log, text5: userCountryCode, enumV1: enumerationValue, text6: gameId, text7: actionUserId, text8: appGroupCode, number1: playCount, number2: userAge, text1: osVersion, text2: osName, text15: userProfileState);
        }


        /// <summary>
        /// RunGameStopped 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void RunGameStopped(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            // A stop writes only identity columns. For GameId "g1", ActionUserId "u1" and
            // AppGroupCode "a1", the base receives "g1" as its sixth text, roomName "u1", roomType
            // "a1", and null for every number.
            string gameId = payload?.GameId;
            string actionUserId = payload?.ActionUserId;
            string appGroupCode = payload?.AppGroupCode;

            SetLogisLogData(ref log, text6: gameId, text7: actionUserId, text8: appGroupCode);
        }


        /// <summary>
        /// PurpleZoneLoaded 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void PurpleZoneLoaded(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string gameId = payload?.GameId;
            string actionUserId = payload?.ActionUserId;
            // When payload is null, the null-conditional chain stops before ToInt and yields null;
            // otherwise the flag passes through the ToInt extension and is stored as long? for a
            // numeric column.
            long? hasAccount = payload?.HasAccount.ToInt();
            long? isConnected = payload?.IsConnected.ToInt();
            long? isRunningAgent = payload?.IsRunningAgent.ToInt();
            // Port stays a string and goes to text9, which the wrapper hands to the base as
            // roomEnter; no other handler uses text9.
            string port = payload?.Port;

            SetLogisLogData(ref log, text6: gameId, text7: actionUserId, number1: hasAccount, number2: isConnected, number3: isRunningAgent, text9: port);
        }


        /// <summary>
        /// AddSubUser 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void AddSubUser(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            // UserId, not ActionUserId, fills text7 here, which is the same column the run
            // handlers use for ActionUserId.
            string userId = payload?.UserId;

            SetLogisLogData(ref log, text7: userId);
        }


        /// <summary>
        /// RemoveSubUser 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void RemoveSubUser(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string userId = payload?.UserId;

            SetLogisLogData(ref log, text7: userId);
        }


        /// <summary>
        /// BrowseDuplicatedAuthToken 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void BrowseDuplicatedAuthToken(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string userId = payload?.UserId;
            // Uri lands in text3 while text1 and text2 stay null, so consumers must not expect the
            // first text columns to be filled for this key.
            string uri = payload?.Uri;

            SetLogisLogData(ref log, text3: uri, text7: userId);
        }


        /// <summary>
        /// CloudSaveFileUploadFailed 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void CloudSaveFileUploadFailed(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string userId = payload?.UserId;
            // FileSize is a string stored in a text column rather than a numeric one, so it is
            // recorded exactly as the payload supplies it.
            string fileSize = payload?.FileSize;
            string error = payload?.Error;
            string filePath = payload?.FilePath;

            SetLogisLogData(ref log, text1: fileSize, text2: error, text3: filePath, text7: userId);
        }


        /// <summary>
        /// GameMonitored 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void GameMonitored(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string gameId = payload?.GameId;
            string userId = payload?.UserId;
            // This handler mixes UserId in text7 with PlayCount in number1, whereas RunGameStarted
            // pairs PlayCount with ActionUserId.
            long? playCount = payload?.PlayCount;
            string fileSize = payload?.FileSize;
            string filePath = payload?.FilePath;

            SetLogisLogData(ref log, text1: fileSize, text3: filePath, text6: gameId, text7: userId, number1: playCount);
        }


        /// <summary>
        /// Identification 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void Identification(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string gameId = payload?.GameId;
            string actionUserId = payload?.ActionUserId;
            // The two flags go to number1 and number2, and the two policy strings to text1 and
            // text2.
            long? isMain = payload?.IsMain.ToInt();
            long? isComplete = payload?.IsComplete.ToInt();
            string previousDeficientPolicy = payload?.PreviousDeficientPolicy;
            string laterDeficientPolicy = payload?.LaterDeficientPolicy;

            SetLogisLogData(ref log, text1: previousDeficientPolicy, text2: laterDeficientPolicy, text6: gameId, text7: actionUserId, number1: isMain, number2: isComplete);
        }


        /// <summary>
        /// InvalidUserProfile 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void InvalidUserProfile(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string gameId = payload?.GameId;
            string actionUserId = payload?.ActionUserId;
            // UserCountryCode goes to text5, as in RunGameStarted, but UserProfileState goes to
            // text3 here and to text15 there, so the same field ends up in different columns
            // depending on the key.
            long? isKorean = payload?.IsKorean.ToInt();
            long? isValidUserProfile = payload?.IsValidUserProfile.ToInt();
            string gamePolicyType = payload?.GamePolicyType;
            string userProfileApiResult = payload?.UserProfileApiResult;
            string userProfileState = payload?.UserProfileState;
            string userCountryCode = payload?.UserCountryCode;

            SetLogisLogData(ref log, text1: gamePolicyType, text2: userProfileApiResult, text3: userProfileState, text5: userCountryCode, text6: gameId, text7: actionUserId, number1: isKorean, number2: isValidUserProfile);
        }


        /// <summary>
        /// NotifyPlayEnded 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void NotifyPlayEnded(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string gameId = payload?.GameId;
            string appGroupCode = payload?.AppGroupCode;
            // This handler sets no user id, so text7 stays null, and text8 carries AppGroupCode as
            // it does in the run handlers.
            long? isShow = payload?.IsShow.ToInt();
            string occurred = payload?.Occurred;
            string playId = payload?.PlayId;
            // PlayData and NewPlayData fill text3 and text4; no other handler sets text4.
            string playData = payload?.PlayData;
            string newPlayData = payload?.NewPlayData;

            SetLogisLogData(ref log, text1: occurred, text2: playId, text3: playData, text4: newPlayData, text6: gameId, text8: appGroupCode, number1: isShow);
        }


        /// <summary>
        /// RedistInstallationResult 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void RedistInstallationResult(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string gameId = payload?.GameId;
            string executionStatus = payload?.ExecutionStatus;
            // ExitCode is turned into text with ToString so it fits a text column; when payload is
            // null the chain yields null instead of a string.
            string exitCode = payload?.ExitCode.ToString();
            string executorPath = payload?.ExecutorPath;

            SetLogisLogData(ref log, text1: executionStatus, text2: exitCode, text3: executorPath, text6: gameId);
        }


        /// <summary>
        /// RedistInstallationFailure 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void RedistInstallationFailure(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string gameId = payload?.GameId;
            // Only GameId and the required binary type and version are written; no user or numeric
            // column is set.
            string requireBinaryType = payload?.RequireBinaryType;
            string requireVersion = payload?.RequireVersion;

            SetLogisLogData(ref log, text1: requireBinaryType, text2: requireVersion, text6: gameId);
        }


        /// <summary>
        /// ResumeProcessError 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void ResumeProcessError(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            // ResumeProcessError and ResumeProcessStarted read and write the same fields, so
            // records under either key have the same column layout and are told apart only by
            // their key.
            string gameId = payload?.GameId;
            string actionUserId = payload?.ActionUserId;
            long? useInGameOverlay = payload?.UseInGameOverlay.ToInt();
            long? usePurpleZone = payload?.UsePurpleZone.ToInt();
            string agentCommandLine = payload?.AgentCommandLine;
            string overlayPath = payload?.OverlayPath;
            string processArguments = payload?.ProcessArguments;

            SetLogisLogData(ref log, text1: agentCommandLine, text2: overlayPath, text3: processArguments, text6: gameId, text7: actionUserId, number1: useInGameOverlay, number2: usePurpleZone);
        }


        /// <summary>
        /// ResumeProcessStarted 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void ResumeProcessStarted(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string gameId = payload?.GameId;
            string actionUserId = payload?.ActionUserId;
            long? useInGameOverlay = payload?.UseInGameOverlay.ToInt();
            long? usePurpleZone = payload?.UsePurpleZone.ToInt();
            string agentCommandLine = payload?.AgentCommandLine;
            string overlayPath = payload?.OverlayPath;
            string processArguments = payload?.ProcessArguments;

            SetLogisLogData(ref log, text1: agentCommandLine, text2: overlayPath, text3: processArguments, text6: gameId, text7: actionUserId, number1: useInGameOverlay, number2: usePurpleZone);
        }


        /// <summary>
        /// RunProcessStarted 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void RunProcessStarted(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            // Unlike the resume handlers, this one leaves text1 and text2 null and writes only
            // ProcessArguments, to text3.
            string gameId = payload?.GameId;
            string actionUserId = payload?.ActionUserId;
            long? useInGameOverlay = payload?.UseInGameOverlay.ToInt();
            long? usePurpleZone = payload?.UsePurpleZone.ToInt();
            string processArguments = payload?.ProcessArguments;

            SetLogisLogData(ref log, text3: processArguments, text6: gameId, text7: actionUserId, number1: useInGameOverlay, number2: usePurpleZone);
        }


        /// <summary>
        /// RunProcessCompleted 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void RunProcessCompleted(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            // Only GameId and ActionUserId are written; unlike RunGameStopped, text8 stays null
            // because AppGroupCode is not read.
            string gameId = payload?.GameId;
            string actionUserId = payload?.ActionUserId;

            SetLogisLogData(ref log, text6: gameId, text7: actionUserId);
        }

        /// <summary>
        /// Column form of the base SetLogisLogData: numberN is numeric slot N, enumV1 the fourth numeric
        /// slot, and textN the N-th text slot in the base method's order (the six data texts, then the
        /// room texts, the target game keys and the target texts), so text6 is the last data text and
        /// text7 the room name. Omitted columns are cleared, as in the base method.
        /// </summary>
        private void SetLogisLogData(ref LogisLogBase log,
            long? number1 = null, long? number2 = null, long? number3 = null, long? enumV1 = null,
            string text1 = null, string text2 = null, string text3 = null, string text4 = null, string text5 = null,
            string text6 = null, string text7 = null, string text8 = null, string text9 = null, string text15 = null)
        {
            // The handlers' calls use names such as text7 that exist only on this wrapper, so they
            // bind here, and the base prefix sends this call to the inherited method instead of
            // recursing. For example, RunGameStarted's text5 reaches the base as its fifth text
            // argument and text15 as targetString1. Base parameters not named in this call are
            // never set from this class.
            base.SetLogisLogData(ref log, number1, number2, number3, enumV1,
                text1, text2, text3, text4, text5, text6,
                roomName: text7, roomType: text8, roomEnter: text9, targetString1: text15);
        }
    }
}
