using System.Windows;
using System.Windows.Controls;
using AutoMapper;
using Formula.View.Animation;
using Formula.View.UserControls.Triggers;
using Formula.View.Widgets.WebBrowsers;
using ZalvoMex.Constants.Strings;
using ZalvoMex.Constants.Uri;
using ZalvoMex.Core.Util;
using ZalvoMex.Core.WebForm;
using ZalvoMex.Core.WebForm.ExtendedJs;
using ZalvoMex.Handlers;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Services.Mapping;
using ZalvoMex.Services.Mapping.Authentication;
using ZalvoMex.ViewModels;
using ZalvoMex.Controls;
using Formula.View.Core;
using JetBrains.Annotations;
using ZalvoMex.Attributes;
using ZalvoMex.Behaviours;
using ZalvoMex.Cef;
using ZalvoMex.Constants;
using ZalvoMex.Core.Enums;
using ZalvoMex.Events;
using ZalvoMex.Messages;
using ZalvoMex.Newsets.View;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using Formula.Infrastructure.ApplicationInsights;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Downloaders;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.LocalApi;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Services.View;
using ZalvoMex.Services.WebService;
using ZalvoMex.ViewModels.Bases;
using Splat;

namespace ZalvoMex.Views
{
   /// <summary>
   /// GameHomeView.xaml에 대한 상호 작용 논리
   /// </summary>
   public partial class GameHomeView
   {
      /// <summary>
      /// Code-behind for the game home view; web contents are loaded through the controller.
      /// </summary>
      private readonly ILogger _logger;
      private readonly INavigationViewContext _navigationViewContext;

      /// <summary>
      /// Starts the view's storyboards.
      /// </summary>
      private readonly StoryBoardBeginHandler _storyBoardBeginHandler;

      private readonly IWebContentsController _webContentsController;
   }
}
