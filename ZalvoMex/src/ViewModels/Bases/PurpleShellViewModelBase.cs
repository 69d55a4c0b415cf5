using Formula.View.Core;
using ReactiveUI;

namespace ZalvoMex.ViewModels.Bases
{
    /// <summary>
    /// Base of the shells' view models: the screen whose router the shell's view host follows.
    /// </summary>
    public abstract class PurpleShellViewModelBase : CALVENIXViewModelBase, IScreen
    {
        public RoutingState Router { get; } = new RoutingState();
    }
}
