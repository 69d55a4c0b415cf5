using System;
using System.Reactive.Linq;
using System.Windows;
using Formula.Data.Errors;
using Formula.Domain;
using Formula.Domain.Errors;
using Formula.Infrastructure.Logging;
using log4net;
using ZalvoMex.Data.LocalStorage.Models;
using ZalvoMex.Infrastructure.Dialogs;
using ZalvoMex.Services;
using ZalvoMex.ViewModels;
using ReactiveUI;
using Reactive = System.Reactive.Unit;

namespace ZalvoMex.Windows {
    public partial class ErrorDialogWindow : Views.Bases.ErrorDialogViewBase {

        public ErrorDialogWindow(ErrorDialogViewModel viewModel)
            : base(Observable.Return(Reactive.Default), null, null) {

            this.InitializeComponent();

            this.ViewModel = viewModel;

        }

        /// <summary>
        /// StartTask ties the memo task to the view model activator rather than awaiting it in the
        /// click handler.
        /// </summary>
        private void ErrorReportButton_OnClick(object sender, RoutedEventArgs e) {
            this.ViewModel.Activator.StartTask(async () => {
                await this.ViewModel.ShowMemoAsync();
            });
        }

    }

}
