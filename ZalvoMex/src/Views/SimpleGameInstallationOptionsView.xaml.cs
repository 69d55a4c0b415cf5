using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using Formula.View.Core.Extensions;
using ZalvoMex.Services;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views
{
    /// <summary>
    /// SimpleGameInstallationOptionsView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SimpleGameInstallationOptionsView : SimpleGameInstallationOptionsViewBase
    {
    }
}
