using System.Reactive;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using Formula.View.Core;
using Formula.View.Core.Extensions;
using Formula.View.Core.Navigation;
using Formula.View.Core.Navigation.Helpers;
using MvvmDialogs;
using ZalvoMex.Events;
using ZalvoMex.Infrastructure;
using ZalvoMex.Infrastructure.Dialogs;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;
using ZalvoMex.Views.Modals;
using ReactiveUI;

namespace ZalvoMex.Views
{
    /// <summary>
    /// ToastNotificationView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ToastNotificationView : ToastNotificationViewBase
    {
    }
}
