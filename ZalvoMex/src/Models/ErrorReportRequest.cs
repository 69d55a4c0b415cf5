/*
 * Holds the fields of an outgoing error report: an action id, error codes from each side, trace
 * logs and a message.
 */
namespace ZalvoMex.Models {
    public class ErrorReportRequest {
        private string _actionId;
        private string _gameServerErrorCode;
        private string _gameClientErrorCode;
        private string _launcherErrorCode;
        private string _windowsErrorCode;
        private string _runtimeTraceLog;
        private string _clientCallStackTrace;
        private string _reportMessage;
    }
}
