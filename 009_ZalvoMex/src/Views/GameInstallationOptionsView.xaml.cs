using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using Formula.Data.GameBuilds;
using Formula.View.Core;
using Formula.View.Core.Extensions;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views
{
    using System.Windows.Markup;
    
    /// <summary>
    /// GameInstallationOptionsView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GameInstallationOptionsView : GameInstallationOptionsViewBase
    {
    }
}
