using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Windows.Controls;
using ZalvoMex.Constants;
using ZalvoMex.Constants.Strings;
using ZalvoMex.Core.Enums;
using ZalvoMex.Core.WebForm;
using ZalvoMex.Newsets.View;
using ZalvoMex.Newsets.ViewModel;
using ZalvoMex.ViewModels;
using System.Reactive.Subjects;
using Formula.View.Widgets.WebBrowsers;
using ZalvoMex.Core.Js;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.LocalApi;
using ZalvoMex.Services.SelfUpdate;
using Splat;
using ZalvoMex.Ad.Interfaces;
using ZalvoMex.Constants.Strings.GeneralMenu;
using ZalvoMex.Core.Util;
using ZalvoMex.ViewModels.Bases;
using Formula.View.Core;
using Formula.View.Widgets;
using Formula.Domain.GameNotices;
using Formula.Domain.Notices;
using Formula.Domain.WhatsNews;
using Formula.Infrastructure.ApplicationInsights;
using log4net;
using ZalvoMex.Events;
using ZalvoMex.Services.View;
using ZalvoMex.Services.WebService;
using ZalvoMex.Views.Controls.Common;
using ZalvoMex.Services.CodeRegister.LocalApi;

namespace ZalvoMex.Views
{
   /// <summary>
   /// NotificationWebView.xaml에 대한 상호 작용 논리
   /// </summary>
   public partial class NotificationWebView
   {
      /// <summary>
      /// Logs and loads notification web contents through the controller.
      /// </summary>
      private readonly ILogger _logger;

      private readonly IWebContentsController _webContentsController;
   }
}
