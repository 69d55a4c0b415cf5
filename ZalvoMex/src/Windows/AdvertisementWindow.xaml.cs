/*
 * An advertisement popup that places itself in the bottom-right corner once it has loaded and then
 * moves to the next advertisement every five seconds on a timer. Closing the window disposes the
 * timer. The close button runs the view model's close command before it closes the window.
 */
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using CefSharp;
using Formula;
using MvvmDialogs;
using ZalvoMex.Behaviours;
using ZalvoMex.Infrastructure.Dialogs;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using ZalvoMex.ViewModels;
using ReactiveUI;
using Splat;
using Timer = System.Timers.Timer;

namespace ZalvoMex.Windows {
    public partial class AdvertisementWindow : Views.Bases.AdvertisementViewBase, IModalIndependentWindow {
        private const int WindowMargin = 8;
        private const int DefaultRollingSecond = 5;

        private readonly IWindowLayoutController _layoutController;

        private Timer _rollingTimer;

        public AdvertisementWindow(AdvertisementViewModel viewModel) {
            this.InitializeComponent();

            this.ViewModel = viewModel;

            this._layoutController = Locator.Current.GetService<IWindowLayoutController>();

            // The interval is in milliseconds: 5 * 1000 = 5000. The timer repeats because
            // AutoReset defaults to true.
            this._rollingTimer = new Timer(DefaultRollingSecond * 1000);
            // Elapsed is raised on a thread-pool thread, so the command is marshalled to the UI
            // thread with Dispatcher.Invoke.
            this._rollingTimer.Elapsed += (sender, e) => this.Dispatcher.Invoke(() => this.ViewModel.NextCommand.Execute(null));
            this.Loaded += (sender, e) => {
                // Placement waits for Loaded so that ActualWidth and ActualHeight hold measured
                // sizes.
                this.PlaceAtBottomRight();
                this._rollingTimer.Start();
            };
            this.Closed += (sender, e) => this._rollingTimer.Dispose();
        }

        /// <summary>
        /// The popup sits in the bottom right corner of its owner, or of the screen's work area without one.
        /// </summary>
        private void PlaceAtBottomRight() {
            var area = this.Owner != null ? new Rect(this.Owner.Left, this.Owner.Top, this.Owner.ActualWidth, this.Owner.ActualHeight) : SystemParameters.WorkArea;
            // Example: with a work-area right edge of 1920 and a window width of 300, Left = 1920
            // - 300 - 8 = 1612.
            this.Left = area.Right - this.ActualWidth - WindowMargin;
            this.Top = area.Bottom - this.ActualHeight - WindowMargin;
        }

        /// <summary>
        /// The close command keeps the "ignore today" choice; the window then closes.
        /// </summary>
        private void CloseButton_OnClick(object sender, RoutedEventArgs e) {
            this.ViewModel.CloseCommand.Execute(null);
            this.Close();
        }

    }

}
