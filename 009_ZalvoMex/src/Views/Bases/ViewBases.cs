using ZalvoMex.ViewModels;

namespace ZalvoMex.Views.Bases
{
    /// <summary>
    /// The non-generic roots of the views, each over its view model, so that the views' XAML can name them.
    /// </summary>
    public class AccountListViewBase : PurpleUserControlBase<AccountListViewModel> { }

    public class AdornerContentHostViewBase : PurpleUserControlBase<AdornerContentHostViewModel> { }

    public class MyPageViewBase : PurpleUserControlBase<MyPageViewModel> { }

    // Issue 21 (settings): the setting screens' roots.
    public class GeneralSettingViewBase : PurpleUserControlBase<ViewModels.Settings.GeneralSettingViewModel> { }

    public class GameSettingViewBase : PurpleUserControlBase<GameSettingViewModel> { }

    public class ControllerSettingViewBase : PurpleUserControlBase<ViewModels.Settings.ControllerSettingViewModel> { }

    public class OptionGameInstallPathViewBase : PurpleUserControlBase<ViewModels.Settings.OptionControls.OptionGameInstallPathViewModel> { }

    /// <summary>
    /// The toggle option holds no view model of its own: it shows the values it is given.
    /// </summary>
    public class OptionToggleViewBase : PurpleUserControlBase<object> { }

    public class OptionPurpleHideViewBase : PurpleUserControlBase<ViewModels.Settings.OptionControls.OptionPurpleHideViewModel> { }

    // Issue 21 (settings, rest): the game order and alarm tabs' roots, and the enum choice option's.
    public class GameOrderSettingViewBase : PurpleUserControlBase<ViewModels.Settings.GameOrderSettingViewModel> { }

    public class AlarmSettingViewBase : PurpleUserControlBase<ViewModels.Settings.AlarmSettingViewModel> { }

    /// <summary>
    /// The enum choice option holds no view model of its own: it shows the values it is given.
    /// </summary>
    public class OptionEnumComboViewBase : PurpleUserControlBase<object> { }
}
