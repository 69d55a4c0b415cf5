using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// The main navigation: the page of the main shell's router once the user is signed in.
    /// </summary>
    public interface IMainNavigationViewModel : IRoutableViewModel
    {
    }
}
