using Formula.View.Core;

namespace ZalvoMex.ViewModels.Settings
{
    /// <summary>
    /// Base of the setting tabs' view models, told when their tab opens and closes.
    /// </summary>
    public abstract class SettingTabViewModelBase : CALVENIXViewModelBase, ISettingTabViewModel
    {
    }
}
