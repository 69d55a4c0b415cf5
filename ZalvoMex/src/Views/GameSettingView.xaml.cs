using System;
using System.Windows;
using System.Windows.Input;
using Formula.View.Core.Extensions;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;
using ZalvoMex.Views.Interfaces;
using ToggleButtonExtensions = Formula.View.Core.Extensions.ToggleButtonExtensions;

namespace ZalvoMex.Views
{
    /// <summary>
    /// GameSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GameSettingView : GameSettingViewBase, IViewMouseEvent
    {
        /// <summary>
        /// Registered as an attached property, so it can be set in markup on any element, not only
        /// on this view; the default is null until something assigns a status context.
        /// </summary>
        public static readonly DependencyProperty UpdateStatusContextProperty =
            DependencyProperty.RegisterAttached(
                nameof(UpdateStatusContext),
                typeof(IGameSettingUpdateStatusContext),
                typeof(GameSettingView),
                new PropertyMetadata(default(IGameSettingUpdateStatusContext)));

        /// <summary>
        /// Holds one handler for quick off, so the same delegate can later be detached.
        /// </summary>
        private Action _quickOffHandler;

        public IGameSettingUpdateStatusContext UpdateStatusContext
        {
            get => (IGameSettingUpdateStatusContext)GetValue(UpdateStatusContextProperty);
            set => SetValue(UpdateStatusContextProperty, value);
        }

        /// <summary>
        /// Nothing of the view closes on a click elsewhere, so the mouse down is left to the shell.
        /// </summary>
        public bool HandleMouseDownEvent(MouseButtonEventArgs args) => false;
    }
}
