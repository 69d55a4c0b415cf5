using System;
using System.Reactive.Linq;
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
using Splat;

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
            // The main shell's router shows the navigation, made for the shell that hosts it.
            this.WhenAnyValue(x => x.ViewModel).Where(x => x != null)
                .Subscribe(x => x.Router.Navigate.Execute(Locator.Current.GetService<Func<IScreen, MainNavigationViewModel>>()(x)).Subscribe());
        }
    }
}
