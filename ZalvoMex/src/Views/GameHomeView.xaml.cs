/*
 * Code-behind of the game home view. When its DataContext changes it gives the child views the
 * progress, multi-play and setting view models of its view model. Once loaded it puts the game's
 * browser into the web view host and navigates it to the home address. The logger and the web
 * contents controller come from Splat's Locator at construction.
 */
using System.Windows;
using System.Windows.Controls;
using AutoMapper;
using ZalvoMex.Handlers;
using ZalvoMex.ViewModels;
using ZalvoMex.Controls;
using Formula.View.Core;
using JetBrains.Annotations;
using ZalvoMex.Attributes;
using ZalvoMex.Behaviours;
using ZalvoMex.Cef;
using ZalvoMex.Core.Enums;
using ZalvoMex.Events;
using ZalvoMex.Messages;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using Formula.Infrastructure.ApplicationInsights;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.SelfUpdate;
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
      private readonly ILogger _logger;
      private readonly INavigationViewContext _navigationViewContext;

      private readonly StoryBoardBeginHandler _storyBoardBeginHandler;

      private readonly IWebContentsController _webContentsController;

      public GameHomeView()
      {
         InitializeComponent();
         _logger = Locator.Current.GetService<ILogger>();
         _webContentsController = Locator.Current.GetService<IWebContentsController>();
         // The panels show the home's own view models.
         DataContextChanged += (sender, e) =>
         {
            // A null view model clears all three panels instead of leaving the previous home's
            // models in place.
            GameProgressView.ViewModel = ViewModel?.GameProgressViewModel;
            MultiPlayView.ViewModel = ViewModel?.MultiPlayViewModel;
            GameSettingView.ViewModel = ViewModel?.GameSettingViewModel;
         };
         // The game's browser goes into the web view, on the page's home address.
         Loaded += (sender, e) =>
         {
            // Nothing is attached until the progress has a game, because both the browser key (its
            // AppGroupCode) and the address come from it.
            if (ViewModel?.GameInfo == null)
               return;
            _logger?.Write($"Game home of {ViewModel.BrowserContextName}: {ViewModel.HomeUri}", LogLevel.Debug);
            // Attach gets or creates the browser keyed by the app group code and places it in
            // HomeWebView, then Navigate addresses that browser by the same name.
            ViewModel.Attach(HomeWebView);
            // WPF can raise Loaded again when the view re-enters the tree; each time, attach and
            // navigate repeat with the current HomeUri.
            _webContentsController.Navigate(ViewModel.BrowserContextName, ViewModel.HomeUri);
         };
      }
   }
}
