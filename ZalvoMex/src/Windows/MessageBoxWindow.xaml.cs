using System;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Formula;
using ZalvoMex.Behaviours;
using ZalvoMex.Data.LocalStorage.Models;
using ZalvoMex.Infrastructure.Dialogs;
using ZalvoMex.Services;
using ZalvoMex.ViewModels;
using PurpleStyles;
using ReactiveUI;
using Formula.View.Core;
using Reactive = System.Reactive.Unit;

namespace ZalvoMex.Windows {
    /// <summary>
    /// MessageBoxWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MessageBoxWindow : Views.Bases.MessageBoxWindowBase {

        public MessageBoxWindow(MessageBoxViewModel viewModel) {

            this.InitializeComponent();

            this.ViewModel = viewModel;
            this.Loaded += (sender, e) => this.ViewModel.OnOpened();

            // Report button appears only in debug mode or when there is extra detail text;
            // ViewModel must be non-null here.
            this.ErrorReportButton.Visibility = AppSettings.IsDebugMode || !String.IsNullOrEmpty(this.ViewModel.MoreMessage) ? Visibility.Visible : Visibility.Collapsed;

            // Lets the borderless box be dragged anywhere; DragMove throws if called without the
            // left button down, hence the check.
            this.MouseMove += (sender, e) => {
                if (e.LeftButton == MouseButtonState.Pressed) this.DragMove();
            };

        }

        /// <summary>
        /// Shows the box as a dialog on the UI thread, owned by the open window; the task ends when the
        /// box closes, once its view model answers or the window is closed without an answer.
        /// </summary>
        public static Task ShowAsync(MessageBoxViewModel viewModel) => Application.Current.Dispatcher.InvokeAsync(() => {
            var dialog = new CALVENIXWindowWrapper(new MessageBoxWindow(viewModel)) {
                Owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive) ?? Application.Current.MainWindow
            };
            viewModel.PropertyChanged += (sender, e) => {
                if (e.PropertyName == nameof(viewModel.DialogResult) && viewModel.DialogResult.HasValue) dialog.DialogResult = viewModel.DialogResult;
            };
            dialog.ShowDialog();
        }).Task;

        private void ErrorReportButton_OnClick(object sender, RoutedEventArgs e) {
            this.ViewModel.Activator.StartTask(async () => {
                await this.ViewModel.ShowMemoAsync();
            });
        }

    }
}
