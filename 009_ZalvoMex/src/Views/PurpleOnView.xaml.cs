using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Formula.View.Core;
using Formula.View.Core.Extensions;
using Formula.View.Core.Navigation;
using Formula.View.Core.Navigation.Helpers;
using ZalvoMex.Infrastructure.Attributes;
using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.GameStreaming;
using ZalvoMex.Views.Bases;
using ZalvoMex.Views.Interfaces;

namespace ZalvoMex.Views
{
    /// <summary>
    /// PurpleOnView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PurpleOnView : PurpleOnViewBase, IViewMouseEvent
    {
        /// <summary>
        /// Readonly, so it must be assigned in the constructor.
        /// </summary>
        private readonly ILogHandler _logHandler;
    }
}
