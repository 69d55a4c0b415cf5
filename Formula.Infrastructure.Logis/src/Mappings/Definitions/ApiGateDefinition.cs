/*
 * Turns API gateway log events into the shared log record. The constructor registers one handler
 * per log key under the ApiGate category. Each handler reads fields from an ApiGatePayload and
 * passes them to SetLogisLogData by position. Every read goes through ?., so a null payload makes
 * each value null and the handler sends only nulls. A field's meaning depends only on its argument
 * position, so moving an argument changes which slot of the record it fills.
 */
using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;
using System;

using Formula.Core.Extensions;

namespace Formula.Infrastructure.Logis.Mappings.Definitions
{
    public class ApiGateDefinition : LogisCategoryDefinitionBase<ApiGatePayload>
    {
        public ApiGateDefinition() : base(LogisDefinitionCategory.ApiGate)
        {
            Register(LogisLogKeys.APIGATE_LOAD_FALLBACK_ON_GAME_API, (payload, log, context) =>
            {
                string lastUpdated = payload?.LastUpdated;
                string fallbackKey = payload?.LoadFallbackKey;

                // The arguments form rows: four numeric (long?) slots, six string slots, one
                // numeric slot, eight string slots, one more slot, and a final pair. The second
                // slot of that pair carries the session user id in the session events below. Here
                // the last-updated value fills string slot one and the fallback key fills string
                // slot two.
                SetLogisLogData(ref log,
                    null, null, null, null,
                    lastUpdated, fallbackKey, null, null, null, null,
                    null,
                    null, null, null, null, null, null, null, null,
                    null,
                    null, null);
            });
            
            Register(LogisLogKeys.APIGATE_SESSION_EXPIRED, (payload, log, context) =>
            {
                // Error is already a long?, so it goes straight into numeric slot two with no
                // conversion. The session user id goes into the last slot of the call.
                long? error = payload?.Error;
                string sessionActionUserId = payload?.SessionActionUserId;

                SetLogisLogData(ref log,
                    null, error, null, null,
                    null, null, null, null, null, null,
                    null,
                    null, null, null, null, null, null, null, null,
                    null,
                    null, sessionActionUserId);
            });

            Register(LogisLogKeys.APIGATE_SESSION_RECOVERY_SUCCESS, (payload, log, context) =>
            {
                // ToInt turns IsSuccess into a number for numeric slot one. If the payload is
                // null, the ?. chain stops before ToInt and success is null.
                long? success = payload?.IsSuccess.ToInt();
                string result = payload?.RecoverSessionResult;
                string lastApiUri = payload?.LastApiUri;
                string lastApiParameters = payload?.LastApiParameters;
                string sessionActionUserId = payload?.SessionActionUserId;

                SetLogisLogData(ref log,
                    success, null, null, null,
                    result, lastApiUri, lastApiParameters, null, null, null,
                    null,
                    null, null, null, null, null, null, null, null,
                    null,
                    null, sessionActionUserId);
            });

            // This uses the same slot layout as the success event. The two outcomes differ only by
            // log key and by the IsSuccess value in numeric slot one.
            Register(LogisLogKeys.APIGATE_SESSION_RECOVERY_FAILED, (payload, log, context) =>
            {
                long? success = payload?.IsSuccess.ToInt();
                string result = payload?.RecoverSessionResult;
                string lastApiUri = payload?.LastApiUri;
                string lastApiParameters = payload?.LastApiParameters;
                string sessionActionUserId = payload?.SessionActionUserId;

                SetLogisLogData(ref log,
                    success, null, null, null,
                    result, lastApiUri, lastApiParameters, null, null, null,
                    null,
                    null, null, null, null, null, null, null, null,
                    null,
                    null, sessionActionUserId);
            });

            Register(LogisLogKeys.APIGATE_FALLBACK_RETRY_RESULT, (payload, log, context) =>
            {
                // RetryResult is converted with ToInt into numeric slot one. Method, owner, uri
                // and reason then fill string slots one to four in that order.
                long? result = payload?.RetryResult.ToInt();
                string method = payload?.Method;
                string owner = payload?.Owner;
                string uri = payload?.Uri;
                string reason = payload?.RetryReason;
                
                SetLogisLogData(ref log,
                    result, null, null, null,
                    method, owner, uri, reason, null, null,
                    null,
                    null, null, null, null, null, null, null, null,
                    null,
                    null, null);
            });

            Register(LogisLogKeys.APIGATE_ALL_GAME_REQUEST_FAILED, (payload, log, context) =>
            {
                // This value is IsSuccess converted by ToInt, the same field the recovery event
                // below reads. The two keys share one layout and differ only in the key they are
                // registered under.
                long? fail = payload?.IsSuccess.ToInt();

                SetLogisLogData(ref log,
                    fail, null, null, null,
                    null, null, null, null, null, null,
                    null,
                    null, null, null, null, null, null, null, null,
                    null,
                    null, null);
            });

            Register(LogisLogKeys.APIGATE_ALL_GAME_REQUEST_RECOVERY, (payload, log, context) =>
            {
                long? recovery = payload?.IsSuccess.ToInt();

                SetLogisLogData(ref log,
                    recovery, null, null, null,
                    null, null, null, null, null, null,
                    null,
                    null, null, null, null, null, null, null, null,
                    null,
                    null, null);
            });
        }
    }
}
