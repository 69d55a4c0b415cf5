using System.Windows;
using ZalvoMex.Constants.Strings;
using ZalvoMex.Constants.Uri;
using ZalvoMex.Services.LocalApi;
using ZalvoMex.Services.LocalApi.Api;
using ColumnDefinition = System.Windows.Controls.ColumnDefinition;
using RowDefinition = System.Windows.Controls.RowDefinition;
using Formula.View.Core;
using ZalvoMex.ViewModels.Bases;
using Formula.View.Widgets.WebBrowsers;
using Formula.Infrastructure.ApplicationInsights;
using ZalvoMex.Services;
using System.Reactive.Linq;
using ZalvoMex.Events;
using ZalvoMex.Services.View;
using ZalvoMex.Services.WebService;
using JetBrains.Annotations;
using ZalvoMex.Attributes;
using ZalvoMex.Behaviours;
using ZalvoMex.Cef;
using ZalvoMex.Core.Js;
using ZalvoMex.Services.Agent;
using CefSharp;
using ZalvoMex.ViewModels;
using log4net;
using ZalvoMex.Core.Util;
using ZalvoMex.Models;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Utils;

namespace ZalvoMex.Views
{
   /// <summary>
   /// GeneralHomeView.xaml에 대한 상호 작용 논리
   /// </summary>
   public partial class GeneralHomeView
   {
      /// <summary>
      /// Web contents controller used by the general home web view.
      /// </summary>
      private readonly IWebContentsController _webContentsController;
   }
}
