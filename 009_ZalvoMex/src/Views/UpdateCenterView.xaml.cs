using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using Formula.View.Core;
using Formula.View.Core.Extensions;
using ZalvoMex.Events;
using ZalvoMex.Managers;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;
using ZalvoMex.Views.Interfaces;

namespace ZalvoMex.Views
{
    /// <summary>
    /// UpdateCenterView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UpdateCenterView : UpdateCenterViewBase, IViewMouseEvent
    {
    }
}
