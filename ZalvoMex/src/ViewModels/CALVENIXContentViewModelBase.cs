/*
 * View model base adding string tab index and tab index visibility.
 */
using Formula.View.Core;

namespace ZalvoMex.ViewModels
{
    public class CALVENIXContentViewModelBase : CALVENIXViewModelBase
    {
        string _tabIndex;
        private string _tabIndexVisibility;
    }
}
