using Formula.Data.Modules;

namespace ZalvoMex.Models {
    /// <summary>
    /// Whether a module update started, with its throw error flag.
    /// </summary>
    public class ModuleUpdateStartResult {
        private readonly ModulePods _pod;
        private readonly bool _isStart;
        private readonly bool _throwError;
    }
}
