/*
 * Immutable result of trying to start a module update: the pod, whether the update started, and an
 * error flag.
 */
using Formula.Data.Modules;

namespace ZalvoMex.Models {
    /// <summary>
    /// Whether a module update started, with its throw error flag.
    /// </summary>
    public class ModuleUpdateStartResult {
        private readonly ModulePods _pod;
        private readonly bool _isStart;
        private readonly bool _throwError;

        /// <summary>
        /// Callers that leave out throwError get false, so a plain result reports no thrown error.
        /// </summary>
        public ModuleUpdateStartResult(ModulePods pod, bool isStart, bool throwError = false) {
            _pod = pod;
            _isStart = isStart;
            _throwError = throwError;
        }

        public ModulePods Pod => _pod;

        public bool IsStart => _isStart;

        public bool ThrowError => _throwError;
    }
}
