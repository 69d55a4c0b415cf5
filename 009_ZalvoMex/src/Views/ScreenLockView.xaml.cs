using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using ZalvoMex.Models;
using ZalvoMex.Services.View.OverlayHost;
using Formula.View.Converter;
using Formula.View.Core;
using Formula.Infrastructure.ApplicationInsights;
using ZalvoMex.Attributes;
using ZalvoMex.Constants.Strings;
using ZalvoMex.Models.Enums;
using MvvmDialogs;
using ZalvoMex.Views.Dialogs;
using ReactiveUI;
using ZalvoMex.Core.Util;
using Splat;
using ZalvoMex.Services.Agent;
using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Views.Bases;
using ZalvoMex.Handlers;
using ZalvoMex.Messages;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Services;
using ZalvoMex.Services.ContextSupplier;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.LocalApi;
using ZalvoMex.Utils;

namespace ZalvoMex.Views
{
    [PageView(ViewName = "ScreenLockView")]
    public partial class ScreenLockView
    {
    }
}
