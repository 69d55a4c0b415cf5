/*
 * Turns general error log events into the shared log record under the Error category. The
 * constructor registers one handler per log key. Each handler reads an ErrorPayload through ?. and
 * passes the fields to SetLogisLogData by position. The object URL, or the inner exception text,
 * goes into string slot three. For the two maintenance events, the game id goes into the first
 * slot of the eight-string row.
 */
using Formula.Core.Extensions;
using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;

namespace Formula.Infrastructure.Logis.Mappings.Definitions
{
    public class ErrorDefinition : LogisCategoryDefinitionBase<ErrorPayload>
    {
        public ErrorDefinition() : base(LogisDefinitionCategory.Error)
        {
            #region Log

            //로그 등록

            Register(LogisLogKeys.ERROR_BACKOFF_RESULT, (payload, log, context) =>
            {
                // The back-off result fills string slot one and the object URL fills string slot
                // three. String slot two stays empty.
                string result = payload?.BackOffResult;
                string uri = payload?.ObjectURL;

                SetLogisLogData(ref log,
                    null, null, null, null,
                    result, null, uri, null, null, null,
                    null,
                    null, null, null, null, null, null, null, null,
                    null,
                    null, null);
            });

            Register(LogisLogKeys.ERROR_FILE_STORAGE_EXCEPTION, (payload, log, context) =>
            {
                // Tracking id, method name, object URL and message fill string slots one to four.
                // This puts the URL in slot three, as in the back-off event.
                string trackingId = payload?.TrackingId;
                string method = payload?.MethodName;
                string uri = payload?.ObjectURL;
                string message = payload?.Message;

                SetLogisLogData(ref log,
                    null, null, null, null,
                    trackingId, method, uri, message, null, null,
                    null,
                    null, null, null, null, null, null, null, null,
                    null,
                    null, null);
            });

            Register(LogisLogKeys.ERROR_GET_MAC_ADDRESS_FAILURE, (payload, log, context) =>
            {
                // Both values go through ToInt into numeric slots one and two. With a null
                // payload, the ?. chain gives null before ToInt runs, so both slots are null.
                long? isNetworkInterface = payload?.IsNetworkInterface.ToInt();
                long? isPhysicalAddress = payload?.IsPhysicalAddress.ToInt();
                string innerException = payload?.InnerException;

                SetLogisLogData(ref log,
                    isNetworkInterface, isPhysicalAddress, null, null,
                    null, null, innerException, null, null, null,
                    null,
                    null, null, null, null, null, null, null, null,
                    null,
                    null, null);
            });

            Register(LogisLogKeys.ERROR_GET_MAINTENANCE_FAILED, (payload, log, context) =>
            {
                // The game id is read first, but it goes into the first slot of the eight-string
                // row. The error and user id take string slots one and two.
                string gameId = payload?.GameId;
                string error = payload?.Error;
                string userId = payload?.UserId;

                SetLogisLogData(ref log,
                    null, null, null, null,
                    error, userId, null, null, null, null,
                    null,
                    gameId, null, null, null, null, null, null, null,
                    null,
                    null, null);
            });

            Register(LogisLogKeys.ERROR_GET_PURPLE_MAINTENANCE_FAIL, (payload, log, context) =>
            {
                // Same layout as the maintenance failure above. The game id goes in the
                // eight-string row, and the app config type and app id go in string slots one and
                // two.
                string gameId = payload?.GameId;
                string appConfigType = payload?.AppConfigType;
                string appId = payload?.AppId;

                SetLogisLogData(ref log,
                    null, null, null, null,
                    appConfigType, appId, null, null, null, null,
                    null,
                    gameId, null, null, null, null, null, null, null,
                    null,
                    null, null);
            });

            #endregion
        }
    }
}
