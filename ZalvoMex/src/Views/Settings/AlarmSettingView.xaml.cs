using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using Formula.View.Core.Extensions;
using ZalvoMex.ViewModels.Settings;
using ZalvoMex.Views.Bases;
using ReactiveUI;
using ToggleButtonExtensions = Formula.View.Core.Extensions.ToggleButtonExtensions;

namespace ZalvoMex.Views.Settings
{
    /// <summary>
    /// AlarmSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AlarmSettingView : AlarmSettingViewBase
    {
        public AlarmSettingView()
        {
            InitializeComponent();
        }
    }
}
