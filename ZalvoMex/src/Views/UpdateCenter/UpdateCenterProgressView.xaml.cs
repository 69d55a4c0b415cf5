/*
 * Shows update progress as two bars, one for downloading and one for applying files, and each bar
 * has a disabled twin. The view model's IsEnabled decides which bar of each pair is shown. Its two
 * progress texts become the tooltips, and the cancel button is wired to CancelCommand. Every
 * binding and subscription is made inside an activation block and is disposed when the view
 * deactivates.
 */
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using ZalvoMex.Controls;
using ReactiveUI;
using Splat;

namespace ZalvoMex.Views.UpdateCenter {
    public partial class UpdateCenterProgressView : Bases.UpdateCenterProgressViewBase {

        /// <summary>
        /// Passes a null router, path and resolver on to the base.
        /// </summary>
        public UpdateCenterProgressView()
            : this(null, null, null) {

        }
        
        public UpdateCenterProgressView(
            IRoutingState router,
            string path,
            IMutableDependencyResolver dependencyResolver)
            : base(router, path, dependencyResolver) {

            this.InitializeComponent();
            this.WhenActivated(d => {

                // Both bars of a pair are bound to the same IsEnabled value with opposite
                // mappings, so exactly one of them is visible: true shows the active bars and
                // false shows the disabled ones.
                this.OneWayBind(this.ViewModel, vm => vm.IsEnabled, v => v.DisabledUpdateProgressBar.Visibility,
                                            isEnabled => isEnabled ? Visibility.Collapsed : Visibility.Visible).DisposeWith(d);

                this.OneWayBind(this.ViewModel, vm => vm.IsEnabled, v => v.UpdateProgressBar.Visibility,
                                            isEnabled => isEnabled ? Visibility.Visible : Visibility.Collapsed).DisposeWith(d);

                this.OneWayBind(this.ViewModel, vm => vm.IsEnabled, v => v.DisabledApplyingFilesProgressBar.Visibility,
                                            isEnabled => isEnabled ? Visibility.Collapsed : Visibility.Visible).DisposeWith(d);

                this.OneWayBind(this.ViewModel, vm => vm.IsEnabled, v => v.ApplyingFilesProgressBar.Visibility,
                                            isEnabled => isEnabled ? Visibility.Visible : Visibility.Collapsed).DisposeWith(d);

            });

            this.WhenActivated(d => {
                // Disabled bars get the same text as their active twins, so hovering either bar
                // shows the progress.
                this.OneWayBind(this.ViewModel, vm => vm.ProgressText, v => v.UpdateProgressBar.ToolTip).DisposeWith(d);
                this.OneWayBind(this.ViewModel, vm => vm.ProgressTextForApplying, v => v.ApplyingFilesProgressBar.ToolTip).DisposeWith(d);
                this.OneWayBind(this.ViewModel, vm => vm.ProgressText, v => v.DisabledUpdateProgressBar.ToolTip).DisposeWith(d);
                this.OneWayBind(this.ViewModel, vm => vm.ProgressTextForApplying, v => v.DisabledApplyingFilesProgressBar.ToolTip).DisposeWith(d);
            });

            this.WhenActivated(d => {
                // The check runs again on each activation and needs ViewModel to be set by then.
                // For an unsupported game no click subscription is made, so the button does
                // nothing.
                if (!this.ViewModel.IsUnsupportedGame) {
                    // Each Click becomes a Unit and goes to CancelCommand, which runs only when
                    // its CanExecute allows it.
                    var source = Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => this.BtnCancel.Click += h, h => this.BtnCancel.Click -= h)
                        .Select(_ => Unit.Default)
                        .InvokeCommand(this, x => x.ViewModel.CancelCommand);

                    // Handing the subscription to d removes the Click handler on deactivation.
                    d(source);
                }
            });
        }
    }
}
