// Stands in for ReactiveUI.Wpf's ViewModelViewHost: shows the view that the view locator finds for ViewModel.
using System.Windows;
using System.Windows.Controls;

namespace ReactiveUI
{
    public class ViewModelViewHost : ContentControl
    {
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
            nameof(ViewModel), typeof(object), typeof(ViewModelViewHost),
            new PropertyMetadata(null, (d, e) => ((ViewModelViewHost)d).Content = ViewHost.Resolve(e.NewValue)));

        public object ViewModel
        {
            get => GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }
    }

    internal static class ViewHost
    {
        /// <summary>
        /// The view registered for the view model, with the view model set on it; null for none.
        /// </summary>
        public static object Resolve(object viewModel)
        {
            if (viewModel == null)
            {
                return null;
            }

            var view = ViewLocator.Current.ResolveView(viewModel);
            if (view != null)
            {
                view.ViewModel = viewModel;
            }

            return view;
        }
    }
}
