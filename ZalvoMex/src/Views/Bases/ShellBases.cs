using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.Views.Bases
{
    /// <summary>
    /// The root of IntegratedShellWindow.xaml: the shell window of IntegratedShellViewModel.
    /// </summary>
    public class IntegratedShellWindowBase : PurpleShellWindow<IntegratedShellViewModel>
    {
    }

    /// <summary>
    /// The root of MainShellView.xaml: the view of MainShellViewModel.
    /// </summary>
    public class MainShellViewBase : PurpleUserControlBase<MainShellViewModel>
    {
    }

    /// <summary>
    /// The roots of the older shell windows, which IntegratedShellWindow repeats: MainShellWindow,
    /// SignInShellWindow, GuideShellWindow and PurpleShellWindow.
    /// </summary>
    public class MainShellWindowBase : PurpleShellWindow<MainShellViewModel>
    {
    }

    public class SignInShellWindowBase : PurpleShellWindow<SignInShellViewModel>
    {
    }

    public class GuideShellBase : PurpleShellWindow<GuideShellViewModel>
    {
    }

    public class PurpleShellBase : PurpleShellWindow<PurpleShellViewModelBase>
    {
    }
}
