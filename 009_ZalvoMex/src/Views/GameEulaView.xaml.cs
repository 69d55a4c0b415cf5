using System.Windows;
using System.Windows.Controls;
using Formula.View.Core;
using ZalvoMex.Views.Bases;
using ReactiveUI;
using System.Windows.Markup;
using System.Reactive.Disposables;
using Formula.Lottie;
using Formula.Data.Game;
using Formula.Domain.Game;

namespace ZalvoMex.Views
{
    /// <summary>
    /// GameEulaView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GameEulaView : GameEulaViewBase
    {
    }
}
