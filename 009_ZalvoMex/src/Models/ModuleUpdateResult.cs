using Formula.Data.Modules;

namespace ZalvoMex.Models {
    /// <summary>
    /// Outcome of a module update; the throw error flag is kept apart from success.
    /// </summary>
    public class ModuleUpdateResult {
        private readonly ModulePods _pod;
        private readonly bool _isSucceeded;
        private readonly bool _throwError;
        private readonly ModuleServiceStatus _status;
    }
}
