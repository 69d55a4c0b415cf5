/*
 * An error dialog window that takes its view model from the caller. Its report button starts the
 * view model's memo step as a task through the view model's activator.
 */
using System;
using System.Reactive.Linq;
using System.Windows;
using Formula.Domain;
using log4net;
using ZalvoMex.Data.LocalStorage.Models;
using ZalvoMex.Infrastructure.Dialogs;
using ZalvoMex.Services;
using ZalvoMex.ViewModels;
using ReactiveUI;
using Formula.View.Core;
using Reactive = System.Reactive.Unit;

namespace ZalvoMex.Windows {
    public partial class ErrorDialogWindow : Views.Bases.ErrorDialogViewBase {

        public ErrorDialogWindow(ErrorDialogViewModel viewModel) {

            this.InitializeComponent();

            this.ViewModel = viewModel;

        }

        private void ErrorReportButton_OnClick(object sender, RoutedEventArgs e) {
            // The handler returns at once, and the awaited work runs inside the started task.
            this.ViewModel.Activator.StartTask(async () => {
                await this.ViewModel.ShowMemoAsync();
            });
        }

    }

}
