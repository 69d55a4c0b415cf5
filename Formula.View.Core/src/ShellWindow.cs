using ReactiveUI;

namespace Formula.View.Core
{
    /// <summary>
    /// Base of the launcher's windows, shown for a view model of TViewModel.
    /// </summary>
    public class ShellWindow<TViewModel> : ReactiveWindow<TViewModel>
        where TViewModel : class
    {
    }

    /// <summary>
    /// The older name of the window base, on the same window.
    /// </summary>
    public class ShellWindowBase<TViewModel> : ShellWindow<TViewModel>
        where TViewModel : class
    {
    }
}
