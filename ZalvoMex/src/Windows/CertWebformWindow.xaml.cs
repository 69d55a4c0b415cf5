/*
 * A certification web form window. The page constructor builds the view model and, when a page is
 * given, passes the base a load signal that emits a single value. With a null page, both the
 * signal and the view model stay null.
 */
using System;
using System.Reactive.Linq;
using ZalvoMex.Infrastructure.Dialogs;
using ReactiveUI;
using Splat;
using Reactive = System.Reactive.Unit;

namespace ZalvoMex.Windows {

    public partial class CertWebformWindow : Bases.CertWebformWindowBase {

        public CertWebformWindow(Domain.Services.WebPage webPage) : this(webPage != null ? Observable.Return(Reactive.Default) : null, null, null) {

            this.InitializeComponent();

            this.ViewModel = webPage != null ? new ViewModels.CertWebformWindowViewModel(webPage) : null;

        }

        public CertWebformWindow(
            IObservable<Reactive> load,
            IRoutingState router,
            IMutableDependencyResolver dependencyResolver)
            : base(load, router, dependencyResolver) {

            this.InitializeComponent();

        }

    }

}
