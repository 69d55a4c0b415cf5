using AutoMapper;
using System.Windows;
using System.Windows.Controls;
using Formula.View.Animation;
using Formula.View.Core;
using Formula.Data.Game;
using Formula.Infrastructure.ApplicationInsights;
using ZalvoMex.Attributes;
using ZalvoMex.Constants;
using ZalvoMex.Core.Util;
using ZalvoMex.Events;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.LocalApi;
using ZalvoMex.Services.LocalApi.Api;
using ZalvoMex.Styles;
using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.ViewModels.Intefaces;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ZalvoMex.Models.GameModels.Enums;

namespace ZalvoMex.Views
{
    /// <summary>
    /// GameContentView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GameContentView
    {
    }
}
