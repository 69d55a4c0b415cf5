using ZalvoMex.ViewModels;

namespace ZalvoMex.Views.Bases
{
    /// <summary>
    /// The non-generic roots of the views, each over its view model, so that the views' XAML can name them.
    /// </summary>
    public class AccountListViewBase : PurpleUserControlBase<AccountListViewModel> { }

    public class AdornerContentHostViewBase : PurpleUserControlBase<AdornerContentHostViewModel> { }

    public class MyPageViewBase : PurpleUserControlBase<MyPageViewModel> { }

    // The setting screens' roots.
    public class GeneralSettingViewBase : PurpleUserControlBase<ViewModels.Settings.GeneralSettingViewModel> { }

    public class GameSettingViewBase : PurpleUserControlBase<GameSettingViewModel> { }

    public class ControllerSettingViewBase : PurpleUserControlBase<ViewModels.Settings.ControllerSettingViewModel> { }

    public class OptionGameInstallPathViewBase : PurpleUserControlBase<ViewModels.Settings.OptionControls.OptionGameInstallPathViewModel> { }

    /// <summary>
    /// The toggle option holds no view model of its own: it shows the values it is given.
    /// </summary>
    public class OptionToggleViewBase : PurpleUserControlBase<object> { }

    public class OptionPurpleHideViewBase : PurpleUserControlBase<ViewModels.Settings.OptionControls.OptionPurpleHideViewModel> { }
    // The install options, EULA, EOS uninstall and save-file conflict views; the game content
    // host and the simple start show whatever game content they are given (no view model of their own is written).
    public class GameInstallationOptionsViewBase : PurpleUserControlBase<GameInstallationOptionsViewModel> { }

    public class SimpleGameInstallationOptionsViewBase : PurpleUserControlBase<SimpleGameInstallationOptionsViewModel> { }

    public class GameEulaViewBase : PurpleUserControlBase<GameEulaViewModel> { }

    public class EosGameUninstallViewBase : PurpleUserControlBase<EosGameUninstallViewModel> { }

    public class ConflictSaveFileViewBase : PurpleUserControlBase<ConflictSaveFileViewModel> { }

    public class GameContentViewBase : PurpleUserControlBase<object> { }

    public class SimpleStartViewBase : PurpleUserControlBase<object> { }

    public class MultiPlayViewBase : PurpleUserControlBase<MultiPlayViewModel> { }
    // Navigation, game lists, web contents.
    public class HomeWebContentViewBase : PurpleUserControlBase<HomeWebContentViewModel> { }

    public class NotificationWebViewBase : PurpleUserControlBase<NotificationWebViewModel> { }

    public class TutorialViewBase : PurpleUserControlBase<TutorialViewModel> { }

    public class MyGameViewBase : PurpleUserControlBase<MyGameViewModel> { }

    public class AllGameViewBase : PurpleUserControlBase<AllGameViewModel> { }

    public class InstalledGameViewBase : PurpleUserControlBase<InstalledGameViewModel> { }

    public class PurpleOnViewBase : PurpleUserControlBase<PurpleOnViewModel> { }
    // The dialog windows' roots, the PIN box, the screen lock, the toast and the game content.
    public class MessageBoxWindowBase : MessageDialogWindow<MessageBoxViewModel> { }

    public class ErrorDialogViewBase : MessageDialogWindow<ErrorDialogViewModel> { }

    public class ErrorReportWindowBase : DialogWindowBase<ErrorReportViewModel> { }

    public class PasswordBoxViewBase : PurpleUserControlBase<PasswordBoxViewModel> { }

    public class ScreenLockViewBase : PurpleUserControlBase<ScreenLockViewModel> { }

    public class ToastNotificationViewBase : PurpleUserControlBase<ToastNotificationViewModel> { }
    // Game home, control and progress.
    public class GameHomeViewBase : PurpleUserControlBase<GameHomeViewModel> { }

    public class GameControlViewBase : PurpleUserControlBase<GameControlViewModel> { }

    public class GameProgressViewBase : PurpleUserControlBase<GameProgressViewModel> { }

    public class UpdateCenterViewBase : PurpleUserControlBase<UpdateCenterViewModel> { }

    // Main navigation.
    public class MainNavigationViewBase : PurpleUserControlBase<MainNavigationViewModel> { }

    // The game order and alarm tabs' roots, and the enum choice option's.
    public class GameOrderSettingViewBase : PurpleUserControlBase<ViewModels.Settings.GameOrderSettingViewModel> { }

    public class AlarmSettingViewBase : PurpleUserControlBase<ViewModels.Settings.AlarmSettingViewModel> { }

    /// <summary>
    /// The enum choice option holds no view model of its own: it shows the values it is given.
    /// </summary>
    public class OptionEnumComboViewBase : PurpleUserControlBase<object> { }
    // Views that no view model of theirs is written for show what they are given; the tooltip view.
    public class GeneralHomeViewBase : PurpleUserControlBase<object> { }

    public class ProfileViewBase : PurpleUserControlBase<object> { }

    public class ChattingViewBase : PurpleUserControlBase<object> { }

    public class DataFetchFailedRetryViewBase : PurpleUserControlBase<object> { }

    public class PurchasedGameViewBase : PurpleUserControlBase<object> { }

    public class PurpleMobileAppViewBase : PurpleUserControlBase<object> { }

    public class TopBarBannerViewBase : PurpleUserControlBase<object> { }

    public class ToastNotificationSettingViewBase : PurpleUserControlBase<object> { }

    public class UpdateProgressViewBase : PurpleUserControlBase<object> { }

    public class ToolTipViewBase : PurpleUserControlBase<ToolTipViewModel> { }
    // The ad popup's window root (its view model is no dialog's).
    public class AdvertisementViewBase : Formula.View.Core.ShellWindow<AdvertisementViewModel> { }
    // The setting page's root; the option controls hold no view model of
    // their own: they show the values they are given.
    public class SettingNavigationViewBase : PurpleUserControlBase<SettingNavigationViewModel> { }

    public class OptionBrowsingViewBase : PurpleUserControlBase<object> { }

    public class OptionComboViewBase : PurpleUserControlBase<object> { }

    public class OptionContainerViewBase : PurpleUserControlBase<object> { }

    public class OptionKeypadBoxViewBase : PurpleUserControlBase<object> { }

    public class OptionSliderViewBase : PurpleUserControlBase<object> { }
}
