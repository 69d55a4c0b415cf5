using Newtonsoft.Json.Linq;

namespace ZalvoMex.Models
{
    /// <summary>
    /// NCContents Result Code
    /// </summary>
    public enum NcContentResultCode
    {
        /// <summary>
        /// Success
        /// </summary>
        Success = 0,
        /// <summary>
        /// 컨텐츠가 없는 경우
        /// </summary>
        NoContent = 1,
        /// <summary>
        /// 연결 타임아웃
        /// </summary>
        Timeout = 2,
        /// <summary>
        /// 실패
        /// </summary>
        Error = 3,
    }

    /// <summary>
    /// Nc Content 조회 결과
    /// </summary>
    public class NcContentResult<T> where T : class
    {
        #region Fields

        /// <summary>
        /// 컨텐츠
        /// </summary>
        private readonly T _content;

        /// <summary>
        /// Result Code
        /// </summary>
        private readonly NcContentResultCode _ncContentResultCode;

        #endregion Fields
    }
}
