/*
 * A terms package code paired with its document path. Both are set once by the constructor and
 * only read afterwards.
 */
namespace ZalvoMex.Models {
    public class TermsInfo {
        private string _packageCode;
        private string _documentPath;

        public TermsInfo(string packageCode, string documentPath)
        {
            _packageCode = packageCode;
            _documentPath = documentPath;
        }

        public string PackageCode => _packageCode;

        /// <summary>
        /// The downloaded document on disk.
        /// </summary>
        public string DocumentPath => _documentPath;
    }
}
