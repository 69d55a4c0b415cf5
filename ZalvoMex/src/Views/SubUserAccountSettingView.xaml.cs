using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using Formula.Services.Log.Handlers;
using Formula.View.Core.Extensions;
using Formula.View.Core.Navigation;
using MvvmDialogs;
using Newtonsoft.Json;
using ZalvoMex.Behaviours;
using ZalvoMex.Controls;
using ZalvoMex.Extensions;
using ZalvoMex.Services;
using ZalvoMex.Strings;
using ZalvoMex.Views.Bases;
using ReactiveUI;

namespace ZalvoMex.Views
{
    /// <summary>
    /// SubUserAccountSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SubUserAccountSettingView : SubUserAccountSettingViewBase
    {
    }
}
