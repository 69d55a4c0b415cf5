using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using System.Windows.Media.Animation;
using Formula.Services.Log.Handlers;
using Splat;
 
namespace ZalvoMex.Behaviours
{
    /// <summary>
    ///     Controller의 Value 변경시 발생하는 이벤트(ValueChanged)에 Animation을 적용하는 Behavior
    /// </summary>
    public class AnimateRangeBehavior : Behavior<RangeBase>
    {
        #region Publics

        /// <summary>
        /// Duration is in seconds, so the default 0.2 gives a 200 ms animation.
        /// </summary>
        public const double DefaultDuration = 0.2; // 0.2초
        public static readonly DependencyProperty DurationProperty = DependencyProperty.Register("Duration", typeof(double), typeof(AnimateRangeBehavior), new UIPropertyMetadata(DefaultDuration));
        /// <summary>
        /// No default is given, so LeastBand is 0.0 unless set.
        /// </summary>
        public static readonly DependencyProperty LeastBandProperty = DependencyProperty.Register("LeastBand", typeof(double), typeof(AnimateRangeBehavior));
        #endregion

        private bool _isAnimating;
    }
}
