using ReactiveUI;

namespace Formula.View.Core
{
    /// <summary>
    /// Base of the launcher's user controls, shown for a view model of TViewModel.
    /// </summary>
    public class ReactiveUserControlBase<TViewModel> : ReactiveUserControl<TViewModel>
        where TViewModel : class
    {
    }
}
