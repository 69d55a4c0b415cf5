using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.Views.Bases
{
    /// <summary>
    /// The roots of the older shell windows, which IntegratedShellWindow repeats: SignInShellWindow,
    /// GuideShellWindow and PurpleShellWindow.
    /// </summary>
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
