using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// The guide shell: the screen whose router shows the guide's pages.
    /// </summary>
    public class GuideShellViewModel : PurpleShellViewModelBase
    {
    }
}
