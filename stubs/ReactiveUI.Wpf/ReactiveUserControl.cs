// Stands in for ReactiveUI.Wpf's ReactiveUserControl<TViewModel>: a UserControl whose ViewModel is also its DataContext.
using System.Windows;
using System.Windows.Controls;

namespace ReactiveUI
{
    public class ReactiveUserControl<TViewModel> : UserControl, IViewFor<TViewModel>
        where TViewModel : class
    {
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
            nameof(ViewModel), typeof(TViewModel), typeof(ReactiveUserControl<TViewModel>),
            new PropertyMetadata(null, (d, e) => ((FrameworkElement)d).DataContext = e.NewValue));

        public ReactiveUserControl()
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
