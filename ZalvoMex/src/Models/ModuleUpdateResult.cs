/*
 * The read-only outcome of updating one module pod: success, a throw-error flag, and the module's
 * status afterwards. The constructor sets all of them once.
 */
using Formula.Data.Modules;

namespace ZalvoMex.Models {
    public class ModuleUpdateResult {
        private readonly ModulePods _pod;
        private readonly bool _isSucceeded;
        private readonly bool _throwError;
        private readonly ModuleServiceStatus _status;

        public ModuleUpdateResult(ModulePods pod, bool isSucceeded, bool throwError, ModuleServiceStatus status) {
            _pod = pod;
            _isSucceeded = isSucceeded;
            _throwError = throwError;
            _status = status;
        }

        public ModulePods Pod => _pod;

        public bool IsSucceeded => _isSucceeded;

        public bool ThrowError => _throwError;

        public ModuleServiceStatus Status => _status;
    }
}
