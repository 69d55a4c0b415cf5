/*
 * Holds one flag: whether the error report request succeeded.
 */
namespace ZalvoMex.Models {
    public class ErrorReportResponse {
        private bool _isSuccess;
    }
}
