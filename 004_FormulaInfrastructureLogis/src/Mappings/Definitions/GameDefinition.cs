using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Core.Extensions;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;

namespace Formula.Infrastructure.Logis.Mappings.Definitions
{
    /// <summary>
    /// The per-event methods below share a column layout. GameId goes to text6, the acting or
    /// target user to text7 and AppGroupCode to text8, so these columns can be compared across
    /// event keys. Flags become 0/1 numbers via ToInt.
    /// </summary>
    public class GameDefinition : LogisCategoryDefinitionBase<GamePayload>
    {
        public GameDefinition() : base(LogisDefinitionCategory.Game)
        {
            // Each log key is bound to exactly one handler here. A key that is not registered gets
            // no field mapping from this definition.
            Register(LogisLogKeys.RunGameStarted, RunGameStarted);
            Register(LogisLogKeys.RunGameStopped, RunGameStopped);
            Register(LogisLogKeys.PurpleZoneLoaded, PurpleZoneLoaded);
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
            // Every handler reads through payload?. so a null payload still produces a record
            // whose mapped columns are all null instead of throwing.
            long? enumerationValue = payload?.BinaryType;
            string text1 = payload?.GameId;
            string text2 = payload?.ActionUserId;
            string text3 = payload?.AppGroupCode;
            long? number1 = payload?.PlayCount;
            long? number2 = payload?.UserAge;
            string text4 = payload?.OsVersion;
            string text5 = payload?.OsName;
            string text6 = payload?.UserCountryCode;
            string text7 = payload?.UserProfileState;

            // Local names do not match column names: UserCountryCode (text6) goes to column text5,
            // GameId (text1) to column text6, OsVersion to column text1 and UserProfileState to
            // column text15. When editing, go by the named argument, not the local's number.
            SetLogisLogData(ref log, text5: text6, enumV1: enumerationValue, text6: text1, text7: text2, text8: text3, number1: number1, number2: number2, text1: text4, text2: text5, text15: text7);
        }


        /// <summary>
        /// RunGameStopped 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void RunGameStopped(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string text1 = payload?.GameId;
            string text2 = payload?.ActionUserId;
            string text3 = payload?.AppGroupCode;

            // Only the identity columns are filled for a stop event. Number and enum columns are
            // left to whatever SetLogisLogData does with omitted arguments.
            SetLogisLogData(ref log, text6: text1, text7: text2, text8: text3);
        }


        /// <summary>
        /// PurpleZoneLoaded 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void PurpleZoneLoaded(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string text1 = payload?.GameId;
            string text2 = payload?.ActionUserId;
            // ToInt is applied to the member value, and ?. short-circuits the whole chain, so a
            // null payload yields a null column rather than calling ToInt on a default value.
            long? number1 = payload?.HasAccount.ToInt();
            long? number2 = payload?.IsConnected.ToInt();
            long? number3 = payload?.IsRunningAgent.ToInt();
            string text3 = payload?.Port;

            SetLogisLogData(ref log, text6: text1, text7: text2, number1: number1, number2: number2, number3: number3, text9: text3);
        }


        /// <summary>
        /// AddSubUser 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void AddSubUser(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            // Sub-user events record the affected UserId in text7, the same column the game events
            // use for ActionUserId.
            string text1 = payload?.UserId;

            SetLogisLogData(ref log, text7: text1);
        }


        /// <summary>
        /// RemoveSubUser 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void RemoveSubUser(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string text1 = payload?.UserId;

            SetLogisLogData(ref log, text7: text1);
        }


        /// <summary>
        /// BrowseDuplicatedAuthToken 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void BrowseDuplicatedAuthToken(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string text1 = payload?.UserId;
            string text2 = payload?.Uri;

            // Uri goes to text3 and the user to text7. The argument order in the call does not
            // matter because it uses named arguments.
            SetLogisLogData(ref log, text3: text2, text7: text1);
        }


        /// <summary>
        /// CloudSaveFileUploadFailed 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void CloudSaveFileUploadFailed(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string text1 = payload?.UserId;
            string text2 = payload?.FileSize;
            string text3 = payload?.Error;
            string text4 = payload?.FilePath;

            // FileSize is already a string in the payload, so it is stored as text in text1 rather
            // than in a number column.
            SetLogisLogData(ref log, text1: text2, text2: text3, text3: text4, text7: text1);
        }


        /// <summary>
        /// GameMonitored 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void GameMonitored(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string text1 = payload?.GameId;
            string text2 = payload?.UserId;
            long? number1 = payload?.PlayCount;
            string text3 = payload?.FileSize;
            string text4 = payload?.FilePath;

            // GameMonitored uses UserId, not ActionUserId, for text7. FileSize and FilePath go to
            // text1 and text3, the same columns as in CloudSaveFileUploadFailed.
            SetLogisLogData(ref log, text1: text3, text3: text4, text6: text1, text7: text2, number1: number1);
        }


        /// <summary>
        /// Identification 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void Identification(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string text1 = payload?.GameId;
            string text2 = payload?.ActionUserId;
            long? number1 = payload?.IsMain.ToInt();
            long? number2 = payload?.IsComplete.ToInt();
            string text3 = payload?.PreviousDeficientPolicy;
            string text4 = payload?.LaterDeficientPolicy;

            // The deficient-policy values before and after go to text1 and text2. The IsMain and
            // IsComplete flags go to number1 and number2.
            SetLogisLogData(ref log, text1: text3, text2: text4, text6: text1, text7: text2, number1: number1, number2: number2);
        }


        /// <summary>
        /// InvalidUserProfile 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void InvalidUserProfile(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string text1 = payload?.GameId;
            string text2 = payload?.ActionUserId;
            long? number1 = payload?.IsKorean.ToInt();
            long? number2 = payload?.IsValidUserProfile.ToInt();
            string text3 = payload?.GamePolicyType;
            string text4 = payload?.UserProfileApiResult;
            string text5 = payload?.UserProfileState;
            string text6 = payload?.UserCountryCode;

            // Column text5 holds the country code, matching the RunGameStarted layout.
            // UserProfileState goes to text3 here but to text15 in RunGameStarted.
            SetLogisLogData(ref log, text1: text3, text2: text4, text3: text5, text5: text6, text6: text1, text7: text2, number1: number1, number2: number2);
        }


        /// <summary>
        /// NotifyPlayEnded 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void NotifyPlayEnded(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string text1 = payload?.GameId;
            string text2 = payload?.AppGroupCode;
            long? number1 = payload?.IsShow.ToInt();
            string text3 = payload?.Occurred;
            string text4 = payload?.PlayId;
            string text5 = payload?.PlayData;
            string text6 = payload?.NewPlayData;

            // This handler has no user column: text7 is not set. AppGroupCode stays in text8, as
            // in the RunGame handlers.
            SetLogisLogData(ref log, text1: text3, text2: text4, text3: text5, text4: text6, text6: text1, text8: text2, number1: number1);
        }


        /// <summary>
        /// RedistInstallationResult 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void RedistInstallationResult(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string text1 = payload?.GameId;
            string text2 = payload?.ExecutionStatus;
            // With a null payload the ?. chain makes text3 null instead of the string of a default
            // exit code. The exit code reaches the log only as text, in column text2.
            string text3 = payload?.ExitCode.ToString();
            string text4 = payload?.ExecutorPath;

            SetLogisLogData(ref log, text1: text2, text2: text3, text3: text4, text6: text1);
        }


        /// <summary>
        /// RedistInstallationFailure 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void RedistInstallationFailure(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string text1 = payload?.GameId;
            string text2 = payload?.RequireBinaryType;
            string text3 = payload?.RequireVersion;

            // RequireBinaryType is stored as text here, whereas RunGameStarted stores BinaryType
            // in the enum column enumV1.
            SetLogisLogData(ref log, text1: text2, text2: text3, text6: text1);
        }


        /// <summary>
        /// ResumeProcessError 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void ResumeProcessError(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string text1 = payload?.GameId;
            string text2 = payload?.ActionUserId;
            long? number1 = payload?.UseInGameOverlay.ToInt();
            long? number2 = payload?.UsePurpleZone.ToInt();
            string text3 = payload?.AgentCommandLine;
            string text4 = payload?.OverlayPath;
            string text5 = payload?.ProcessArguments;

            // ResumeProcessError and ResumeProcessStarted use an identical mapping. A change to
            // one must be mirrored in the other to keep their columns aligned.
            SetLogisLogData(ref log, text1: text3, text2: text4, text3: text5, text6: text1, text7: text2, number1: number1, number2: number2);
        }


        /// <summary>
        /// ResumeProcessStarted 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void ResumeProcessStarted(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string text1 = payload?.GameId;
            string text2 = payload?.ActionUserId;
            long? number1 = payload?.UseInGameOverlay.ToInt();
            long? number2 = payload?.UsePurpleZone.ToInt();
            string text3 = payload?.AgentCommandLine;
            string text4 = payload?.OverlayPath;
            string text5 = payload?.ProcessArguments;

            SetLogisLogData(ref log, text1: text3, text2: text4, text3: text5, text6: text1, text7: text2, number1: number1, number2: number2);
        }


        /// <summary>
        /// RunProcessStarted 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void RunProcessStarted(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string text1 = payload?.GameId;
            string text2 = payload?.ActionUserId;
            long? number1 = payload?.UseInGameOverlay.ToInt();
            long? number2 = payload?.UsePurpleZone.ToInt();
            string text3 = payload?.ProcessArguments;

            // ProcessArguments is placed in text3 to match the Resume handlers. Columns text1 and
            // text2 stay unset because this event has no agent or overlay path.
            SetLogisLogData(ref log, text3: text3, text6: text1, text7: text2, number1: number1, number2: number2);
        }


        /// <summary>
        /// RunProcessCompleted 처리
        /// </summary>
        /// <param name="payload">GamePayload</param>
        /// <param name="log">LogisLogBase</param>
        /// <param name="context">로지스 컨텍스트</param>
        private void RunProcessCompleted(GamePayload payload, LogisLogBase log, LogisContext context)
        {
            string text1 = payload?.GameId;
            string text2 = payload?.ActionUserId;

            SetLogisLogData(ref log, text6: text1, text7: text2);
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
            base.SetLogisLogData(ref log, number1, number2, number3, enumV1,
                text1, text2, text3, text4, text5, text6,
                roomName: text7, roomType: text8, roomEnter: text9, targetString1: text15);
        }
    }
}
