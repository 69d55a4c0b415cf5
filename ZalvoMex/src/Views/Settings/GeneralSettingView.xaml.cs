using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ZalvoMex.Extensions;
using ZalvoMex.Services;
using ZalvoMex.ViewModels.Settings;
using ZalvoMex.Views.Bases;
using ReactiveUI;

namespace ZalvoMex.Views.Settings
{
    /// <summary>
    /// GeneralSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GeneralSettingView : GeneralSettingViewBase
    {
        public GeneralSettingView()
        {
            InitializeComponent();
        }
    }
}
