using ReactiveUI;

namespace Formula.View.Core
{
    /// <summary>
    /// Base of the launcher's view models.
    /// </summary>
    public abstract class CALVENIXViewModelBase : ReactiveObject
    {
    }
}
