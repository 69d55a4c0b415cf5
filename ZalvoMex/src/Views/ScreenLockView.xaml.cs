/*
 * Passes each PIN typed on the lock screen to the view model's authenticate command.
 */
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using ZalvoMex.Models;
using Formula.View.Core;
using Formula.Infrastructure.ApplicationInsights;
using ZalvoMex.Attributes;
using MvvmDialogs;
using ReactiveUI;
using Splat;
using ZalvoMex.Services.Agent;
using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Views.Bases;
using ZalvoMex.Handlers;
using ZalvoMex.Messages;
using ZalvoMex.Services;
using ZalvoMex.Services.ContextSupplier;
using ZalvoMex.Services.Game;

namespace ZalvoMex.Views
{
    [PageView(ViewName = "ScreenLockView")]
    public partial class ScreenLockView
    {
        /// <summary>
        /// Each PIN entered in the box is tried; a wrong one is shown with the box's error.
        /// </summary>
        public ScreenLockView()
        {
            InitializeComponent();
            Password.PasswordEntered += (sender, password) =>
            {
                // The PIN is stored before the command runs, because Authenticate reads it from
                // the view model.
                ViewModel.Password = password;
                ViewModel.AuthenticateCommand.Execute(null);
                // Authenticate sets a message for a mismatch or a refused new PIN and clears it on
                // success. Past the attempt limit it returns early, so the last mismatch message
                // remains.
                if (ViewModel.PasswordMismatchMessage != null)
                    Password.RaisePasswordBoxError();
            };
        }
    }
}
