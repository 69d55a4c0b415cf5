/*
 * Holds the state of a behaviour on a PopupView: the placement target, the window it subscribed
 * to, and a timer that checks every 200 milliseconds whether the content's desired size differs
 * from the last one seen.
 */
using System;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Interactivity;
using ZalvoMex.Controls;
using Splat;
using Formula.Services.Log.Handlers;
using System.Windows.Threading;

namespace ZalvoMex.Behaviours
{
    /// <summary>
    /// 해당 컨트롤에 마우스 오버 시 Tooltip을 Open하는 Behavior
    /// </summary>
    public class PopupViewTrackingPositionBehavior : Behavior<PopupView>
    {
        private readonly FrameworkElement _placementTarget;
        private Window _subscribedWindow;
        private static readonly TimeSpan DesiredSizeCheckInterval = TimeSpan.FromMilliseconds(200);
        private Size _lastContentDesiredSize;
        private DispatcherTimer _desiredSizeCheckTimer;
    }
}
