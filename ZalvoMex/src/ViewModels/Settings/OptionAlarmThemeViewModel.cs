using Formula.View.Core;
using ReactiveUI;

namespace ZalvoMex.ViewModels.Settings
{
    /// <summary>
    /// The alarm theme's option of the alarm tab: on or off; the volume option follows it.
    /// </summary>
    public class OptionAlarmThemeViewModel : CALVENIXViewModelBase
    {
        private bool _isChecked;

        public bool IsChecked { get => _isChecked; set => this.RaiseAndSetIfChanged(ref _isChecked, value); }
    }
}
