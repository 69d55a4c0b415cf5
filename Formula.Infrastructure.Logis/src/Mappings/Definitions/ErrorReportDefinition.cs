/*
 * Turns error report and crash log events into the shared log record under the ErrorReport
 * category. The constructor registers one handler per log key. Each handler reads an
 * ErrorReportPayload through ?. and hands the fields to SetLogisLogData by position. In every
 * handler, tracking id sits in string slot one and the object URL in string slot three. The
 * shorter events can therefore line up with the full reports.
 */
using Formula.Core.Extensions;
using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;

namespace Formula.Infrastructure.Logis.Mappings.Definitions
{
    public class ErrorReportDefinition : LogisCategoryDefinitionBase<ErrorReportPayload>
    {
        public ErrorReportDefinition() : base(LogisDefinitionCategory.ErrorReport)
        {
            #region Log

            //로그 등록

            Register(LogisLogKeys.ERROR_INTERNAL_REPORT, (payload, log, context) =>
            {
                // UpdateErrorCode is a long? and takes the single numeric slot between the
                // six-string and eight-string rows. The exception message, inner exception, update
                // error message and update error game ids fill the first four slots of the
                // eight-string row, in that order.
                long? updateErrorCode = payload?.UpdateErrorCode;
                string exceptionMessage = payload?.ExceptionMessage;
                string innerException = payload?.InnerException;
                string updateErrorMessage = payload?.UpdateErrorMessage;
                string updateErrorGameIds = payload?.UpdateErrorGameIds;
                long? isGameUpdateError = payload?.IsGameUpdateError.ToInt();
                // The Teams notification result goes through ToInt into numeric slot four. This
                // slot is the only difference from the ERROR_REPORT mapping below, which leaves it
                // null.
                long? isTeamsNotiSuccess = payload?.IsTeamsNotiSuccess.ToInt();

                // Tracking id, type, object URL, error contents, caller method name and report
                // content fill all six string slots, in that order.
                string trackingId = payload?.TrackingId;
                string type = payload?.Type;
                string uri = payload?.ObjectURL;
                string errorContents = payload?.ErrorContents;
                string callerMethodName = payload?.CallerMethodName;
                string reportContent = payload?.ReportContent;
            
                SetLogisLogData(ref log,
                    isGameUpdateError, null, null, isTeamsNotiSuccess,
                    trackingId, type, uri, errorContents, callerMethodName, reportContent,
                    updateErrorCode,
                    exceptionMessage, innerException, updateErrorMessage, updateErrorGameIds, null, null, null, null,
                    null,
                    null, null);
            });

            Register(LogisLogKeys.ERROR_REPORT, (payload, log, context) =>
            {
                long? updateErrorCode = payload?.UpdateErrorCode;
                string exceptionMessage = payload?.ExceptionMessage;
                string innerException = payload?.InnerException;
                string updateErrorMessage = payload?.UpdateErrorMessage;
                string updateErrorGameIds = payload?.UpdateErrorGameIds;
                // Only IsGameUpdateError is converted with ToInt here, into numeric slot one. With
                // a null payload, ?. returns null before the call.
                long? isGameUpdateError = payload?.IsGameUpdateError.ToInt();
                
                string trackingId = payload?.TrackingId;
                string type = payload?.Type;
                string uri = payload?.ObjectURL;
                string errorContents = payload?.ErrorContents;
                string callerMethodName = payload?.CallerMethodName;
                string reportContent = payload?.ReportContent;
            
                SetLogisLogData(ref log,
                    isGameUpdateError, null, null, null,
                    trackingId, type, uri, errorContents, callerMethodName, reportContent,
                    updateErrorCode,
                    exceptionMessage, innerException, updateErrorMessage, updateErrorGameIds, null, null, null, null,
                    null,
                    null, null);
            });
            
            Register(LogisLogKeys.ERROR_REPORT_FAIL, (payload, log, context) =>
            {
                // Only the tracking id and object URL are kept, in string slots one and three.
                // These are the same places they hold in the full report mappings.
                string trackingId = payload?.TrackingId;
                string uri = payload?.ObjectURL;

                SetLogisLogData(ref log,
                    null, null, null, null,
                    trackingId, null, uri, null, null, null,
                    null,
                    null, null, null, null, null, null, null, null,
                    null,
                    null, null);
            });

            Register(LogisLogKeys.ERROR_CRASH, (payload, log, context) =>
            {
                string assembly = payload?.Assembly;
                string method = payload?.Method;
                string outerMessage = payload?.OuterMessage;
                string innerMessage = payload?.InnerExceptionMessage;
                string trackingId = payload?.TrackingId;
                string type = payload?.Type;
                string uri = payload?.ObjectURL;
                // The inner exception type takes string slot four, where the report events put
                // error contents. Assembly, method, and the outer and inner messages fill the
                // first four slots of the eight-string row.
                string innerType = payload?.InnerExceptionType;

                SetLogisLogData(ref log,
                    null, null, null, null,
                    trackingId, type, uri, innerType, null, null,
                    null,
                    assembly, method, outerMessage, innerMessage, null, null, null, null,
                    null,
                    null, null);
            });

            Register(LogisLogKeys.ERROR_UPLOAD_LOG, (payload, log, context) =>
            {
                // Same two-field layout as ERROR_REPORT_FAIL. Upload failures and report failures
                // therefore store tracking id and URL in the same slots.
                string trackingId = payload?.TrackingId;
                string uri = payload?.ObjectURL;

                SetLogisLogData(ref log,
                    null, null, null, null,
                    trackingId, null, uri, null, null, null,
                    null,
                    null, null, null, null, null, null, null, null,
                    null,
                    null, null);
            });
            #endregion
        }
    }
}
