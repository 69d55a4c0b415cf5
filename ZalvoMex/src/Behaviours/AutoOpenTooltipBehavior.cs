/*
 * Opens a PopupView tooltip while the pointer is over the element and closes it shortly after the
 * pointer has left both the element and the tooltip. MouseEnter stops the close timer and sets
 * IsOpen. MouseLeave on either the element or the tooltip starts a 150 millisecond
 * DispatcherTimer. Its tick closes the tooltip only if the pointer is over neither. The timer is
 * made on attach and stopped on detach.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Threading;
using ZalvoMex.Controls;
using System;
using System.Windows.Input;

namespace ZalvoMex.Behaviours
{
    /// <summary>
    /// 해당 컨트롤에 마우스 오버 시 지정 설정에 따라 Tooltip을 open하는 Behavior
    /// </summary>
    public class AutoOpenTooltipBehavior : Behavior<FrameworkElement>
    {
        #region Publics
        /// <summary>
        /// Milliseconds between a leave and the check, which gives the pointer time to cross onto
        /// the tooltip.
        /// </summary>
        private const int TooltipCloseDelay = 150;

        /// <summary>
        ///     Tooltip 자동 Open Flag
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(AutoOpenTooltipBehavior), new UIPropertyMetadata(false));

        /// <summary>
        ///     PopupView Open
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(AutoOpenTooltipBehavior), new UIPropertyMetadata(false));

        public static readonly DependencyProperty TooltipProperty = DependencyProperty.Register("Tooltip", typeof(PopupView), typeof(AutoOpenTooltipBehavior), new UIPropertyMetadata(null));


        private DispatcherTimer _timer;

        #endregion

        public bool IsEnabled
        {
            get => (bool)GetValue(IsEnabledProperty);
            set => SetValue(IsEnabledProperty, value);
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public PopupView Tooltip
        {
            get => (PopupView)GetValue(TooltipProperty);
            set => SetValue(TooltipProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(TooltipCloseDelay) };
            _timer.Tick += OnTimerTick;
            AssociatedObject.MouseEnter += OnMouseEnter;
            AssociatedObject.MouseLeave += OnMouseLeave;
        }

        protected override void OnDetaching()
        {
            _timer.Stop();
            _timer.Tick -= OnTimerTick;
            AssociatedObject.MouseEnter -= OnMouseEnter;
            AssociatedObject.MouseLeave -= OnMouseLeave;
            base.OnDetaching();
        }

        /// <summary>
        /// Opens the tooltip while the pointer is over the element, when enabled.
        /// </summary>
        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            // A pending close is cancelled when the pointer comes back in time.
            _timer.Stop();
            if (IsEnabled && Tooltip != null)
            {
                // Removing before adding keeps a single handler on the tooltip across repeated
                // enters. Leaving the tooltip then starts the same timer.
                Tooltip.MouseLeave -= OnMouseLeave;
                Tooltip.MouseLeave += OnMouseLeave;
                IsOpen = true;
            }
        }

        /// <summary>
        /// Closes the tooltip a moment after the pointer leaves, unless it moved onto the tooltip.
        /// </summary>
        private void OnMouseLeave(object sender, MouseEventArgs e) => _timer.Start();

        private void OnTimerTick(object sender, EventArgs e)
        {
            // Stopped first, so each start of the timer gives one check.
            _timer.Stop();
            // Both checks are needed because the pointer may have moved onto the tooltip, which
            // lies outside the element. A null tooltip counts as not hovered.
            if (!AssociatedObject.IsMouseOver && Tooltip?.IsMouseOver != true)
            {
                IsOpen = false;
            }
        }
    }
}
