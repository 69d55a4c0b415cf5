using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using Formula.View.Core.Extensions;
using ZalvoMex.Managers;
using ZalvoMex.Services;
using ZalvoMex.VisualState;
using ZalvoMex.ViewModels.Settings;
using ZalvoMex.Views.Bases;
using ZalvoMex.Views.Interfaces;
using ReactiveUI;

namespace ZalvoMex.Views.Settings
{
    /// <summary>
    /// SettingNavigationView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SettingNavigationView : SettingNavigationViewBase, IViewMouseEvent
    {
        private readonly INavigationViewContext _navigationViewContext;
        /// <summary>
        /// Caches each tab's view together with its view model.
        /// </summary>
        private readonly Manager<Tuple<IViewFor, ISettingTabViewModel>> _settingContents;
        private ISettingTabViewModel _currentContentViewModel;
    }
}
