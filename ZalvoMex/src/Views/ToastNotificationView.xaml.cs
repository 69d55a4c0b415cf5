using System.Reactive;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using Formula.View.Core;
using Formula.View.Core.Extensions;
using MvvmDialogs;
using ZalvoMex.Events;
using ZalvoMex.Infrastructure;
using ZalvoMex.Infrastructure.Dialogs;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;
using ReactiveUI;

namespace ZalvoMex.Views
{
    /// <summary>
    /// ToastNotificationView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ToastNotificationView : ToastNotificationViewBase
    {
        /// <summary>
        /// A click on the toast (not on its buttons) runs its action and closes it.
        /// </summary>
        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            ViewModel?.ClickAction?.Invoke();
            ViewModel?.CommandNotificationClosedCommand.Execute(null);
            base.OnMouseLeftButtonUp(e);
        }
    }
}
