/*
 * Smooths value changes of a RangeBase by animating from the old value to the new one. While
 * attached it listens to ValueChanged. Each change of at least LeastBand starts a DoubleAnimation
 * on the Value property that lasts Duration seconds and then stops. Changes made by a running
 * animation are ignored through a flag.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using System.Windows.Media.Animation;
using Formula.Services.Log.Handlers;
using Splat;
using System;
 
namespace ZalvoMex.Behaviours
{
    /// <summary>
    ///     Controller의 Value 변경시 발생하는 이벤트(ValueChanged)에 Animation을 적용하는 Behavior
    /// </summary>
    public class AnimateRangeBehavior : Behavior<RangeBase>
    {
        #region Publics

        /// <summary>
        /// In seconds, because Duration is passed to TimeSpan.FromSeconds.
        /// </summary>
        public const double DefaultDuration = 0.2; // 0.2초
        public static readonly DependencyProperty DurationProperty = DependencyProperty.Register("Duration", typeof(double), typeof(AnimateRangeBehavior), new UIPropertyMetadata(DefaultDuration));
        public static readonly DependencyProperty LeastBandProperty = DependencyProperty.Register("LeastBand", typeof(double), typeof(AnimateRangeBehavior));
        #endregion

        private bool _isAnimating;

        public double Duration
        {
            get => (double)GetValue(DurationProperty);
            set => SetValue(DurationProperty, value);
        }

        public double LeastBand
        {
            get => (double)GetValue(LeastBandProperty);
            set => SetValue(LeastBandProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.ValueChanged += OnValueChanged;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.ValueChanged -= OnValueChanged;
            base.OnDetaching();
        }

        /// <summary>
        /// Animates the value from the old to the new one over Duration; a change within
        /// LeastBand, or one the animation itself makes, is not animated.
        /// </summary>
        private void OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The animation's own ticks also raise ValueChanged, so without the flag each tick
            // would start another animation. With LeastBand at 5, a change from 10 to 12 jumps
            // directly, while 10 to 20 is animated.
            if (_isAnimating || Math.Abs(e.NewValue - e.OldValue) < LeastBand)
            {
                return;
            }

            _isAnimating = true;
            // FillBehavior.Stop removes the animation when it ends, so the property falls back to
            // its local value, which is already the new one.
            var animation = new DoubleAnimation(e.OldValue, e.NewValue, TimeSpan.FromSeconds(Duration), FillBehavior.Stop);
            // Reset only when the animation completes, so any change made during Duration is not
            // animated.
            animation.Completed += (s, args) => _isAnimating = false;
            AssociatedObject.BeginAnimation(RangeBase.ValueProperty, animation);
        }
    }
}
