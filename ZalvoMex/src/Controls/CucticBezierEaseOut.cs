using System.Windows;
using System.Windows.Media.Animation;

namespace ZalvoMex.Controls
{
    /// <summary>
    /// The cubic ease-out of the advertisement flip: fast at the start, slowing to the end.
    /// </summary>
    public class CucticBezierEaseOut : EasingFunctionBase
    {
        public CucticBezierEaseOut()
        {
            EasingMode = EasingMode.EaseOut;
        }

        protected override double EaseInCore(double normalizedTime) => normalizedTime * normalizedTime * normalizedTime;

        protected override Freezable CreateInstanceCore() => new CucticBezierEaseOut();
    }
}
