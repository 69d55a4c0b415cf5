/*
 * Pairs module pods with a bool task source for awaiting their result.
 */
using System.Threading.Tasks;
using Formula.Data.Modules;

namespace ZalvoMex.Models {
    public class ProcessModuleUpdateResult {
        private ModulePods[] _pods;
        private TaskCompletionSource<bool> _tcs;
    }
}
