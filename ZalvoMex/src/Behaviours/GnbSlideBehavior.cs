/*
 * Holds the state of a sealed behaviour that slides a panel within a host's grid column, using a
 * 220 millisecond cubic ease-out. It keeps an animation id, a nullable visual state, and flags for
 * slide completion, the final frame and the final layout. It also keeps a deferred target size and
 * a one-second fallback delay.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media.Animation;
using ZalvoMex.Cef;

namespace ZalvoMex.Behaviours
{
    public sealed class GnbSlideBehavior : Behavior<FrameworkElement>
    {
        private const double TargetSizeTolerance = 1.0;
        private static readonly Duration SlideDuration = new Duration(TimeSpan.FromMilliseconds(220));
        private static readonly IEasingFunction SlideEase = new CubicEase { EasingMode = EasingMode.EaseOut };
        private static readonly TimeSpan FrameReadyFallbackDelay = TimeSpan.FromMilliseconds(1000);
        private readonly FrameworkElement _host;
        private readonly FrameworkElement _panel;
        private readonly ColumnDefinition _column;
        /// <summary>
        /// The browser is read through a delegate each time rather than held as a field.
        /// </summary>
        private readonly Func<ChromiumWebBrowser> _browserAccessor;
        private int _animationId;
        private bool? _visualState;
        private bool _slideCompleted;
        private bool _finalFrameReady;
        private bool _finalLayoutApplied;
        private double _deferredTargetWidth;
        private double _deferredTargetHeight;
        private bool _pushSlideActive;
    }
}
