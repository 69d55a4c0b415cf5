using Formula.View.Core;
using ZalvoMex.Services;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// horizontal, vertical navigation menu viewmodel의 부모
    /// </summary>
    public class NavigationMenuViewModelBase : CALVENIXViewModelBase
    {
        /// <summary>
        /// Navigation context shared by the horizontal and vertical menus.
        /// </summary>
        internal INavigationViewContext NavigationViewContext;
    }
}
