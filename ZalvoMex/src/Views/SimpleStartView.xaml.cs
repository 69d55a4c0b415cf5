using System.Net.Http;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Akavache;
using Formula.Core.Extensions;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;
using Splat;
using ReactiveUI;

namespace ZalvoMex.Views
{
    /// <summary>
    /// SimpleStartView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SimpleStartView : SimpleStartViewBase
    {
    }
}
