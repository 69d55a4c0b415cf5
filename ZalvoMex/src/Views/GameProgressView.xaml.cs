/*
 * Keeps four bool dependency properties in step with the view. Three flags follow toggle buttons
 * both ways: a click sets the flag from the toggle's IsChecked, and a change made elsewhere, such
 * as by a binding, writes IsChecked back. The fourth flag has no toggle here and only shows or
 * collapses the build list panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZalvoMex.Handlers;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;
using ReactiveUI;
using Formula.View.Core;

namespace ZalvoMex.Views
{
    using System.Windows.Media.Animation;
    
    /// <summary>
    /// GameProgressView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GameProgressView : GameProgressViewBase
    {
        private Action _handleStoryboardBegin;
        
        #region DependencyProperty

        
        /// <summary>
        /// Each of these flags opens a panel of the game view, and each change runs its own static
        /// callback.
        /// </summary>
        public static readonly DependencyProperty IsOpenMultiPlayProperty =
            DependencyProperty.Register(
                nameof(IsOpenMultiPlay), typeof(bool), typeof(GameProgressView),
                new PropertyMetadata(OnIsOpenMultiPlayChanged));

        /// <summary>
        /// With no default given, these flags start false, the default of bool.
        /// </summary>
        public static readonly DependencyProperty IsOpenGameSettingViewProperty =
            DependencyProperty.Register(
                nameof(IsOpenGameSettingView), typeof(bool), typeof(GameProgressView),
                new PropertyMetadata(OnIsOpenGameSettingViewChanged));

        /// <summary>
        /// Drives panel visibility instead of a toggle's check state.
        /// </summary>
        public static readonly DependencyProperty IsOpenGameBuildListProperty =
            DependencyProperty.Register(
                nameof(IsOpenGameBuildList), typeof(bool), typeof(GameProgressView),
                new PropertyMetadata(OnIsOpenGameBuildListChanged));

        public static readonly DependencyProperty IsOpenPurpleMobileProperty =
            DependencyProperty.Register(
                nameof(IsOpenPurpleMobile), typeof(bool), typeof(GameProgressView),
                new PropertyMetadata(OnIsOpenPurpleMobileChanged));

        #endregion DependencyProperty

        public GameProgressView()
        {
            InitializeComponent();
            // The view's own toggles open and close the panels the flags stand for.
            BtnOpenMultiAccount.Click += (s, e) => IsOpenMultiPlay = BtnOpenMultiAccount.IsChecked == true;
            // == true turns an indeterminate null IsChecked into false. Writing the same value
            // back from the callback causes no loop, because dependency callbacks run only on a
            // real change.
            BtnGameSetting.Click += (s, e) => IsOpenGameSettingView = BtnGameSetting.IsChecked == true;
            BtnOpenPurpleMobileApp.Click += (s, e) => IsOpenPurpleMobile = BtnOpenPurpleMobileApp.IsChecked == true;
        }

        /// <summary>
        /// These wrappers call SetValue, so the changed callbacks run for code, bindings and clicks
        /// alike.
        /// </summary>
        public bool IsOpenMultiPlay { get => (bool)GetValue(IsOpenMultiPlayProperty); set => SetValue(IsOpenMultiPlayProperty, value); }

        public bool IsOpenGameSettingView { get => (bool)GetValue(IsOpenGameSettingViewProperty); set => SetValue(IsOpenGameSettingViewProperty, value); }

        public bool IsOpenGameBuildList { get => (bool)GetValue(IsOpenGameBuildListProperty); set => SetValue(IsOpenGameBuildListProperty, value); }

        public bool IsOpenPurpleMobile { get => (bool)GetValue(IsOpenPurpleMobileProperty); set => SetValue(IsOpenPurpleMobileProperty, value); }

        /// <summary>
        /// Each flag shows on its own toggle; the build list is the view's own panel.
        /// </summary>
        private static void OnIsOpenMultiPlayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((GameProgressView)d).BtnOpenMultiAccount.IsChecked = (bool)e.NewValue;

        private static void OnIsOpenGameSettingViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((GameProgressView)d).BtnGameSetting.IsChecked = (bool)e.NewValue;

        /// <summary>
        /// Collapsed rather than Hidden, so the closed panel takes up no layout space.
        /// </summary>
        private static void OnIsOpenGameBuildListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((GameProgressView)d).DeveloperGameBuildList.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Toggles checked by the user set the flag first, so this write usually finds the same
        /// value.
        /// </summary>
        private static void OnIsOpenPurpleMobileChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((GameProgressView)d).BtnOpenPurpleMobileApp.IsChecked = (bool)e.NewValue;
    }
}
