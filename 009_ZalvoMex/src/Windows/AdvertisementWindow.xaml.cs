using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using CefSharp;
using Formula;
using Formula.Data.Advertisement;
using Formula.Domain.Accesses.Messages;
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
        /// <summary>
        /// Pixel gap kept between the window and the screen or owner edge.
        /// </summary>
        private const int WindowMargin = 8;
        /// <summary>
        /// Seconds between advertisement rotations when no other interval is given.
        /// </summary>
        private const int DefaultRollingSecond = 5;

        private readonly IWindowLayoutController _layoutController;

        private Timer _rollingTimer;

        /// <summary>
        /// The view model is assigned after InitializeComponent so XAML elements exist before
        /// bindings react.
        /// </summary>
        public AdvertisementWindow(AdvertisementViewModel viewModel) {
            this.InitializeComponent();

            this.ViewModel = viewModel;

            // Resolved from the Splat locator; null if no IWindowLayoutController was registered.
            this._layoutController = Locator.Current.GetService<IWindowLayoutController>();

        }

    }

}
