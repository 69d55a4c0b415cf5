using ZalvoMex.ViewModels;

namespace ZalvoMex.Views.Bases
{
    /// <summary>
    /// The non-generic roots of the views, each over its view model, so that the views' XAML can name them.
    /// </summary>
    public class AccountListViewBase : PurpleUserControlBase<AccountListViewModel> { }

    public class AdornerContentHostViewBase : PurpleUserControlBase<AdornerContentHostViewModel> { }

    public class MyPageViewBase : PurpleUserControlBase<MyPageViewModel> { }

    // Issue 21 (dialogs): the dialog windows' roots, the PIN box, the screen lock, the toast and the game content.
    public class MessageBoxWindowBase : MessageDialogWindow<MessageBoxViewModel> { }

    public class ErrorDialogViewBase : MessageDialogWindow<ErrorDialogViewModel> { }

    public class ErrorReportWindowBase : DialogWindowBase<ErrorReportViewModel> { }

    public class PasswordBoxViewBase : PurpleUserControlBase<PasswordBoxViewModel> { }

    public class ScreenLockViewBase : PurpleUserControlBase<ScreenLockViewModel> { }

    public class ToastNotificationViewBase : PurpleUserControlBase<ToastNotificationViewModel> { }

    /// <summary>
    /// The root of GameContentView.xaml (which named GameContentViewModelBase): it hosts a game's content and has no view model of its own.
    /// </summary>
    public class GameContentViewBase : PurpleUserControlBase<object> { }
}
