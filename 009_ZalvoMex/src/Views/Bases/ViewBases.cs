using ZalvoMex.ViewModels;

namespace ZalvoMex.Views.Bases
{
    /// <summary>
    /// The non-generic roots of the views, each over its view model, so that the views' XAML can name them.
    /// </summary>
    public class AccountListViewBase : PurpleUserControlBase<AccountListViewModel> { }

    public class AdornerContentHostViewBase : PurpleUserControlBase<AdornerContentHostViewModel> { }

    public class MyPageViewBase : PurpleUserControlBase<MyPageViewModel> { }

    // Issue 21 (navigation, game lists, web contents).
    public class HomeWebContentViewBase : PurpleUserControlBase<HomeWebContentViewModel> { }

    public class NotificationWebViewBase : PurpleUserControlBase<NotificationWebViewModel> { }

    public class TutorialViewBase : PurpleUserControlBase<TutorialViewModel> { }

    public class MyGameViewBase : PurpleUserControlBase<MyGameViewModel> { }

    public class AllGameViewBase : PurpleUserControlBase<AllGameViewModel> { }

    public class InstalledGameViewBase : PurpleUserControlBase<InstalledGameViewModel> { }

    public class PurpleOnViewBase : PurpleUserControlBase<PurpleOnViewModel> { }
}
