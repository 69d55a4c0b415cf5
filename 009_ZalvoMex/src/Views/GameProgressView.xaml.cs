using System;
using System.Windows;
using System.Windows.Controls;
using ZalvoMex.Core.Extensions;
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

        public static readonly DependencyProperty IsOpenGameSettingViewProperty =
            DependencyProperty.Register(
                nameof(IsOpenGameSettingView), typeof(bool), typeof(GameProgressView),
                new PropertyMetadata(OnIsOpenGameSettingViewChanged));

        public static readonly DependencyProperty IsOpenGameBuildListProperty =
            DependencyProperty.Register(
                nameof(IsOpenGameBuildList), typeof(bool), typeof(GameProgressView),
                new PropertyMetadata(OnIsOpenGameBuildListChanged));

        public static readonly DependencyProperty IsOpenPurpleMobileProperty =
            DependencyProperty.Register(
                nameof(IsOpenPurpleMobile), typeof(bool), typeof(GameProgressView),
                new PropertyMetadata(OnIsOpenPurpleMobileChanged));

        #endregion DependencyProperty
    }
}
