using System.Windows.Controls;
using Akavache;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using Formula.View.Core.Extensions;
using ZalvoMex.Behaviours;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Services;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;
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

        public MainShellView()
        {
            InitializeComponent();
        }
    }
}
