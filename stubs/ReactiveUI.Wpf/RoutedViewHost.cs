// Stands in for ReactiveUI.Wpf's RoutedViewHost: shows the view that the view locator finds for the Router's current view model.
using System;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ReactiveUI
{
    public class RoutedViewHost : ContentControl
    {
        public static readonly DependencyProperty RouterProperty = DependencyProperty.Register(
            nameof(Router), typeof(RoutingState), typeof(RoutedViewHost),
            new PropertyMetadata(null, (d, e) => ((RoutedViewHost)d).Follow((RoutingState)e.NewValue)));

        private IDisposable _subscription;

        public RoutingState Router
        {
            get => (RoutingState)GetValue(RouterProperty);
            set => SetValue(RouterProperty, value);
        }

        private void Follow(RoutingState router)
        {
            _subscription?.Dispose();
            _subscription = router?.CurrentViewModel
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(viewModel => Content = ViewHost.Resolve(viewModel));
        }
    }
}
