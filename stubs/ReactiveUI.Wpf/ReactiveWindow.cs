// Stands in for ReactiveUI.Wpf's ReactiveWindow<TViewModel>: a Window whose ViewModel is also its DataContext.
using System.Windows;

namespace ReactiveUI
{
    public class ReactiveWindow<TViewModel> : Window, IViewFor<TViewModel>
        where TViewModel : class
    {
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
            nameof(ViewModel), typeof(TViewModel), typeof(ReactiveWindow<TViewModel>),
            new PropertyMetadata(null, (d, e) => ((FrameworkElement)d).DataContext = e.NewValue));

        public ReactiveWindow()
        {
            DataContextChanged += (s, e) => ViewModel = e.NewValue as TViewModel;
        }

        public TViewModel ViewModel
        {
            get => (TViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (TViewModel)value;
        }
    }
}
