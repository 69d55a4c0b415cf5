namespace ZalvoMex.Models {
    /// <summary>
    /// Package code and path of a terms document.
    /// </summary>
    public class TermsInfo {
        private string _packageCode;
        private string _documentPath;
    }
}
