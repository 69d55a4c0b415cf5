/*
 * A window that shows a web page form. A page argument yields a load signal with a single value
 * and a new view model, while a null page leaves both null.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using CefSharp;
using ZalvoMex.Behaviours;
using ZalvoMex.Extensions;
using ZalvoMex.Infrastructure.Dialogs;
using ZalvoMex.Services;
using ReactiveUI;
using Splat;
using Size = System.Windows.Size;
using Reactive = System.Reactive.Unit;

namespace ZalvoMex.Windows {
    /// <summary>
    /// WebformWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class WebformWindow : Bases.WebformWindowBase {

        public WebformWindow(Domain.Services.WebPage webPage) : this(webPage != null ? Observable.Return(Reactive.Default) : null, null, null) {

            this.InitializeComponent();

            this.ViewModel = webPage != null ? new ViewModels.WebformWindowViewModel(webPage) : null;

        }

        public WebformWindow(
            IObservable<Reactive> load,
            IRoutingState router,
            IMutableDependencyResolver dependencyResolver)
            : base(load, router, dependencyResolver) {

            this.InitializeComponent();

            // The first Grid child of TopBar whose Width is 0 is handed to WithDragian along with
            // this.Focus. First throws if no such grid exists.
            this.TopBar.Children.OfType<Grid>()
                .First(x => x.Width.Equals(0))
                .WithDragian(this.Focus);
            
        }

    }

}
