using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using Formula.View.Core.Extensions;
using ZalvoMex.Managers;
using ZalvoMex.Services;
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

        /// <summary>
        /// The page opens with the view and shows its current tab while loaded; the tab shown closes with the view.
        /// </summary>
        public SettingNavigationView()
        {
            InitializeComponent();
            _settingContents = new Manager<Tuple<IViewFor, ISettingTabViewModel>>();
            Loaded += (sender, e) =>
            {
                ViewModel?.OnOpened();
                ShowSettingTab(ViewModel?.CurrentSettingTab);
            };
            Unloaded += (sender, e) => ShowSettingTab(null);
            this.WhenAnyValue(x => x.ViewModel.CurrentSettingTab).Where(x => IsLoaded).Subscribe(ShowSettingTab);
        }

        public bool HandleMouseDownEvent(System.Windows.Input.MouseButtonEventArgs args) => false;

        /// <summary>
        /// Shows the tab's view, made once and kept; the tab left is told it closes, the tab shown that it opens.
        /// </summary>
        private void ShowSettingTab(ISettingTabViewModel settingTab)
        {
            if (Equals(_currentContentViewModel, settingTab))
                return;

            _currentContentViewModel?.OnClosed();
            _currentContentViewModel = settingTab;
            ContentHost.Content = null;
            if (settingTab == null)
                return;

            var content = _settingContents.GetOrAdd(settingTab.GetType().Name, () => Tuple.Create(ViewLocator.Current.ResolveView(settingTab), settingTab));
            content.Item1.ViewModel = content.Item2;
            ContentHost.Content = content.Item1;
            settingTab.OnOpened();
        }
    }
}
