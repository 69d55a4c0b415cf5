/*
 * Turns exception payloads into Logis log records, with one mapping per exception log key. The
 * constructor passes each key and its handler to Register on the base class. Each handler reads
 * the payload through null-conditional access, so a null payload gives all-null values instead of
 * throwing. It then passes the values by position to SetLogisLogData, which takes 22 value slots
 * after the log. A slot's meaning comes only from its position, and the same slot holds different
 * fields for different keys, so any code that reads those slots has to change whenever a handler
 * changes.
 */
using Formula.Core;
using Formula.Core.Extensions;
using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;
using System;

namespace Formula.Infrastructure.Logis.Mappings.Definitions
{
    /// <summary>
    /// Category definition for exception logs; every handler here receives an ExceptionPayload.
    /// </summary>
    public class ExceptionDefinition : LogisCategoryDefinitionBase<ExceptionPayload>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionDefinition"/> class.
        /// </summary>
        public ExceptionDefinition() : base(LogisDefinitionCategory.Exception)
        {
            // Each Register call pairs a log key with the handler that fills the log for that key;
            // the category is already set by the base constructor before these calls run.
            Register(LogisLogKeys.ExceptionBase, Exception);
            Register(LogisLogKeys.ExceptionModuleUpdate, ModuleUpdateException);
            Register(LogisLogKeys.ExceptionNeedSubSignIn, NeedSubSignInException);
            Register(LogisLogKeys.ExceptionSelfUpdate, SelfUpdateException);
            Register(LogisLogKeys.ExceptionUpdate, UpdateException);
            Register(LogisLogKeys.ExceptionUpdateSystem, UpdateSystemException);
            Register(LogisLogKeys.ExceptionActivationHandler, ActivationHandlerException);
            Register(LogisLogKeys.ExceptionApi, ApiException);
            Register(LogisLogKeys.ExceptionCliGate, CliGateException);
        }

        /// <summary>
        /// CLI gate failures put the error code in slot 3, request and response bodies and headers
        /// in slots 7 to 10, and error result and IP address in slots 21 and 22.
        /// </summary>
        private void CliGateException(ExceptionPayload payload, LogisLogBase log, LogisContext context)
        {
            var assembly = payload?.Assembly;
            var method = payload?.Method;
            var outerMessage = payload?.OuterMessage;
            var innerExceptionMessage = payload?.InnerExceptionMessage;
            // The cast widens NpErrorCode to long? to match the leading numeric slots; when the
            // payload is null the whole expression is null.
            var npErrorCode = (long?)payload?.NpErrorCode;
            var type = payload?.Type;
            var innerExceptionType = payload?.InnerExceptionType;
            var requestBody = payload?.RequestBody;
            var responseBody = payload?.ResponseBody;
            var requestHeader = payload?.RequestHeader;
            var responseHeader = payload?.ResponseHeader;
            var errorResult = payload?.ErrorResult;
            var ipAddress = payload?.IpAddress;

            // Slots 1, 2 and 4 stay null, so the error code is the only value in the leading
            // numeric group.
            SetLogisLogData(ref log, null, null, npErrorCode, null, type, innerExceptionType,
                requestBody, responseBody, requestHeader,
                responseHeader, null,
                assembly, method, outerMessage,
                innerExceptionMessage, null, null, null, null, null, errorResult, ipAddress);
        }


        /// <summary>
        /// API failures carry the most fields: retry attempt, error code and HTTP status in slots
        /// 1, 3 and 4, response result, request URI, request method and trace tag in slots 7 to 10,
        /// and session fields in slots 21 and 22. For the CLI gate key those last two slots hold
        /// error result and IP address instead, so a consumer must know the key before it can read
        /// them.
        /// </summary>
        private void ApiException(ExceptionPayload payload, LogisLogBase log, LogisContext context)
        {
            var assembly = payload?.Assembly;
            var method = payload?.Method;
            var outerMessage = payload?.OuterMessage;
            var innerExceptionMessage = payload?.InnerExceptionMessage;
            // For example, a RetryAttempt of 2 becomes 2L; a null payload short-circuits to null.
            var retryAttempt = (long?)payload?.RetryAttempt;
            var npErrorCode = (long?)payload?.NpErrorCode;
            var httpStatusCode = (long?)payload?.HttpStatusCode;
            var type = payload?.Type;
            var innerExceptionType = payload?.InnerExceptionType;
            var responseResult = payload?.ResponseResult;
            var requestUri = payload?.RequestUri;
            var requestMethod = payload?.RequestMethod;
            var traceTag = payload?.TraceTag;
            var usedSession = payload?.UsedSession;
            var sessionActionUserId = payload?.SessionActionUserId;

            // Assembly, method and both messages go in slots 12 to 15, as they do in every handler
            // here; slots 11 and 16 to 20 are null throughout this class.
            SetLogisLogData(ref log, retryAttempt, null, npErrorCode,
                httpStatusCode, type, innerExceptionType,
                responseResult, requestUri, requestMethod,
                traceTag, null,
                assembly, method, outerMessage,
                innerExceptionMessage, null, null, null, null, null, usedSession,
                sessionActionUserId
            );
        }


        /// <summary>
        /// Activation handler failures add only the handler type to the common exception fields.
        /// </summary>
        private void ActivationHandlerException(ExceptionPayload payload, LogisLogBase log, LogisContext context)
        {
            var assembly = payload?.Assembly;
            var method = payload?.Method;
            var outerMessage = payload?.OuterMessage;
            var innerExceptionMessage = payload?.InnerExceptionMessage;

            var type = payload?.Type;
            var innerExceptionType = payload?.InnerExceptionType;
            var handlerType = payload?.HandlerType;

            // handlerType goes in slot 8, the slot the API handler uses for the request URI and
            // the update handlers use for the error message.
            SetLogisLogData(ref log, null, null, null, null, type, innerExceptionType,
                null, handlerType, null, null, null,
                assembly, method, outerMessage,
                innerExceptionMessage, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Base mapping: only type, inner type, assembly, method and both messages, in slots 5, 6
        /// and 12 to 15, which every other handler fills the same way.
        /// </summary>
        private void Exception(ExceptionPayload payload, LogisLogBase log, LogisContext context)
        {
            var assembly = payload?.Assembly;
            var method = payload?.Method;
            var outerMessage = payload?.OuterMessage;
            var innerExceptionMessage = payload?.InnerExceptionMessage;

            var type = payload?.Type;
            var innerExceptionType = payload?.InnerExceptionType;

            SetLogisLogData(ref log, null, null, null, null, type, innerExceptionType,
                null, null, null, null, null,
                assembly, method, outerMessage,
                innerExceptionMessage, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Module update failures fill slots 1 to 3 with numbers: the update error code, the error
        /// flag and the force flag.
        /// </summary>
        private void ModuleUpdateException(ExceptionPayload payload, LogisLogBase log, LogisContext context)
        {
            var assembly = payload?.Assembly;
            var method = payload?.Method;
            var outerMessage = payload?.OuterMessage;
            var innerExceptionMessage = payload?.InnerExceptionMessage;
            var updateErrorCode = (long?)payload?.UpdateErrorCode;
            // ToInt turns the flag into an int before it is widened; because ?. short-circuits the
            // whole chain, a null payload gives null without calling ToInt.
            var hasUpdateError = (long?)payload?.HasUpdateError.ToInt();
            var isForce = (long?)payload?.IsForce.ToInt();
            var type = payload?.Type;
            var innerExceptionType = payload?.InnerExceptionType;
            var gameId = payload?.GameId;
            var updateErrorMessage = payload?.UpdateErrorMessage;
            var moduleExecuteOption = payload?.ModuleExecuteOption;

            // isForce lands in slot 3, where the CLI gate and API keys put the error code, so slot
            // 3 alone does not identify the field; game id, error message and module execute
            // option fill slots 7 to 9.
            SetLogisLogData(ref log, updateErrorCode, hasUpdateError,
                isForce, null,
                type, innerExceptionType, gameId,
                updateErrorMessage,
                moduleExecuteOption, null, null,
                assembly, method, outerMessage,
                innerExceptionMessage, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Failures that need a sub sign-in add one error code to the common fields.
        /// </summary>
        private void NeedSubSignInException(ExceptionPayload payload, LogisLogBase log, LogisContext context)
        {
            var assembly = payload?.Assembly;
            var method = payload?.Method;
            var outerMessage = payload?.OuterMessage;
            var innerExceptionMessage = payload?.InnerExceptionMessage;

            // ErrorCode goes to slot 1, where other keys put the retry attempt, the update error
            // code or the tracking flag.
            var errorCode = (long?)payload?.ErrorCode;
            var type = payload?.Type;
            var innerExceptionType = payload?.InnerExceptionType;
            SetLogisLogData(ref log, errorCode, null, null, null, type, innerExceptionType,
                null, null, null, null, null,
                assembly, method, outerMessage,
                innerExceptionMessage, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Self-update failures put the tracking flag and update type in numeric slots 1 and 2, and
        /// the tracking id and current and target versions in slots 8 to 10; slot 7 stays null.
        /// </summary>
        private void SelfUpdateException(ExceptionPayload payload, LogisLogBase log, LogisContext context)
        {
            var assembly = payload?.Assembly;
            var method = payload?.Method;
            var outerMessage = payload?.OuterMessage;
            var innerExceptionMessage = payload?.InnerExceptionMessage;
            // Same flag handling as module update: ToInt, then widening, with null when the
            // payload is null.
            var enableTrackingLog = (long?)payload?.EnableTrackingLog.ToInt();
            var selfUpdateType = (long?)payload?.SelfUpdateType;
            var type = payload?.Type;
            var innerExceptionType = payload?.InnerExceptionType;
            var trackingId = payload?.TrackingId;
            var currentVersion = payload?.CurrentVersion;
            var targetVersion = payload?.TargetVersion;

            SetLogisLogData(ref log, enableTrackingLog, selfUpdateType, null, null,
                type, innerExceptionType,
                null, trackingId, currentVersion, targetVersion, null,
                assembly, method, outerMessage,
                innerExceptionMessage, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Shares slots 1, 2, 7 and 8 with module update (error code, error flag, game id, error
        /// message) but puts the disk drive bus and media types in slots 9 and 10, where module
        /// update has its execute option.
        /// </summary>
        private void UpdateException(ExceptionPayload payload, LogisLogBase log, LogisContext context)
        {
            var assembly = payload?.Assembly;
            var method = payload?.Method;
            var outerMessage = payload?.OuterMessage;
            var innerExceptionMessage = payload?.InnerExceptionMessage;
            var updateErrorCode = (long?)payload?.UpdateErrorCode;
            var hasUpdateError = (long?)payload?.HasUpdateError.ToInt();
            var type = payload?.Type;
            var innerExceptionType = payload?.InnerExceptionType;
            var gameId = payload?.GameId;
            var updateErrorMessage = payload?.UpdateErrorMessage;
            var diskDriveBusType = payload?.DiskDriveBusType;
            var diskDriveMediaType = payload?.DiskDriveMediaType;

            // Slots 3 and 4 are null here, unlike module update, which sets slot 3 to the force
            // flag.
            SetLogisLogData(ref log, updateErrorCode, hasUpdateError, null, null,
                type, innerExceptionType, gameId,
                updateErrorMessage,
                diskDriveBusType,
                diskDriveMediaType, null,
                assembly, method, outerMessage,
                innerExceptionMessage, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Update system failures add the game id in slot 7 and the update server address in slot
        /// 9.
        /// </summary>
        private void UpdateSystemException(ExceptionPayload payload, LogisLogBase log, LogisContext context)
        {
            var assembly = payload?.Assembly;
            var method = payload?.Method;
            var outerMessage = payload?.OuterMessage;
            var innerExceptionMessage = payload?.InnerExceptionMessage;
            var type = payload?.Type;
            var innerExceptionType = payload?.InnerExceptionType;
            var gameId = payload?.GameId;
            var updateServerAddress = payload?.UpdateServerAddress;

            // Slot 8 stays null, so the address sits in slot 9, the slot other keys use for
            // request method, request header, execute option, current version or bus type.
            SetLogisLogData(ref log, null, null, null, null, type, innerExceptionType, gameId,
                null, updateServerAddress, null, null,
                assembly, method, outerMessage,
                innerExceptionMessage, null, null, null, null, null, null, null);
        }
    }
}
