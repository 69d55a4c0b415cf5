using System.Windows.Controls;
using Akavache;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using Formula.View.Core.Extensions;
using Formula.View.Core.Helpers;
using Formula.View.Core.Navigation.Helpers;
using ZalvoMex.Behaviours;
using ZalvoMex.Infrastructure;
using ZalvoMex.Infrastructure.Attributes;
using ZalvoMex.Managers;
using ZalvoMex.Services;
using ZalvoMex.Services.Chromium;
using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.Interfaces;
using ZalvoMex.ViewModels.Supports;
using ZalvoMex.Views.Bases;
using ZalvoMex.Views.Modals;
using RestSharp;
using ReactiveUI;

namespace ZalvoMex.Views
{
    /// <summary>
    /// MainShellView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainShellView : MainShellViewBase
    {
        /// <summary>
        /// Both fields are non-readonly and have no initializer, so they stay null until something
        /// assigns them.
        /// </summary>
        private INavigationViewContext _navigationViewContext;
        private INavigateService _navigateService;
    }
}
