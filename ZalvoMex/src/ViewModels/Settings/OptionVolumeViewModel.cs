using System.Threading.Tasks;
using Formula.View.Core;
using ReactiveUI;

namespace ZalvoMex.ViewModels.Settings
{
    /// <summary>
    /// The alarm's volume option of the alarm tab, open to change only while the alarm theme is on.
    /// </summary>
    public class OptionVolumeViewModel : CALVENIXViewModelBase
    {
        private bool _isEnabled;

        public bool IsEnabled { get => _isEnabled; private set => this.RaiseAndSetIfChanged(ref _isEnabled, value); }

        public Task OnAlarmThemeChangedAsync(bool isChecked)
        {
            IsEnabled = isChecked;
            return Task.CompletedTask;
        }
    }
}
