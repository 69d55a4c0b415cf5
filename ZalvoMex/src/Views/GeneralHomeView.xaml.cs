/*
 * Code-behind of the general home view. It builds its XAML content and takes the web contents
 * controller from Splat's Locator, keeping it for the view's lifetime.
 */
using System.Windows;
using ColumnDefinition = System.Windows.Controls.ColumnDefinition;
using RowDefinition = System.Windows.Controls.RowDefinition;
using Formula.View.Core;
using ZalvoMex.ViewModels.Bases;
using Formula.Infrastructure.ApplicationInsights;
using ZalvoMex.Services;
using System.Reactive.Linq;
using ZalvoMex.Events;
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
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.SelfUpdate;
using Splat;

namespace ZalvoMex.Views
{
   /// <summary>
   /// GeneralHomeView.xaml에 대한 상호 작용 논리
   /// </summary>
   public partial class GeneralHomeView
   {
      private readonly IWebContentsController _webContentsController;

      /// <summary>
      /// Which page its web view shows is written nowhere.
      /// </summary>
      public GeneralHomeView()
      {
         InitializeComponent();
         // Resolved once per view instance, after InitializeComponent, and never replaced, since
         // the field is readonly.
         _webContentsController = Locator.Current.GetService<IWebContentsController>();
      }
   }
}
