using ZalvoMex.ViewModels.Bases;
using System.Threading.Tasks;
using ZalvoMex.Services;
using Formula.View.Core;

namespace ZalvoMex.ViewModels.Bases
{
    /// <summary>
    /// Derived views must decide whether to show. A TaskCompletionSource can hold an awaiting show
    /// open until it is completed.
    /// </summary>
    public abstract class FrontViewModelBase : CALVENIXViewModelBase, IFrontViewModel
    {
        private TaskCompletionSource<bool> _taskCompletionSource;
        private bool _isShowing;

        public abstract Task<bool> CheckIfNeedShowAsync();
    }
}
