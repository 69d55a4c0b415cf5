// Stands in for ReactiveUI.Wpf's activation of views: a FrameworkElement is active while it is loaded, which WhenActivated follows.
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Windows;
using Splat;

namespace ReactiveUI
{
    public class ActivationForViewFetcher : IActivationForViewFetcher
    {
        public int GetAffinityForView(Type view) => typeof(FrameworkElement).IsAssignableFrom(view) ? 10 : 0;

        public IObservable<bool> GetActivationForView(IActivatableView view)
        {
            var element = (FrameworkElement)view;
            var loaded = Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => element.Loaded += h, h => element.Loaded -= h).Select(_ => true);
            var unloaded = Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => element.Unloaded += h, h => element.Unloaded -= h).Select(_ => false);
            return loaded.Merge(unloaded).StartWith(element.IsLoaded).DistinctUntilChanged();
        }
    }

    /// <summary>
    /// The registrations of this assembly. ReactiveUI finds the real assembly's by its strong name,
    /// which this one has not: the program's view-side registration calls it, on the UI thread.
    /// </summary>
    public static class WpfRegistrations
    {
        /// <summary>
        /// The view activation and the observation of dependency properties; the main thread scheduler
        /// becomes the calling thread's dispatcher, the WPF UI thread's.
        /// </summary>
        public static void Register(IMutableDependencyResolver resolver)
        {
            resolver.RegisterConstant<IActivationForViewFetcher>(new ActivationForViewFetcher());
            resolver.RegisterConstant<ICreatesObservableForProperty>(new DependencyObjectObservableForProperty());
            RxApp.MainThreadScheduler = DispatcherScheduler.Current;
        }
    }
}
