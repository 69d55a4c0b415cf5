using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Akavache;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views.Homes
{
    /// <summary>
    /// UpdateProgressView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UpdateProgressView : UpdateProgressViewBase
    {
        /// <summary>
        /// Registered by a literal name rather than nameof, so the string must match the wrapper
        /// name; it defaults to 0.0.
        /// </summary>
        public static readonly DependencyProperty ProgressValueProperty =
            DependencyProperty.Register(
                "ProgressValue",
                typeof(double),
                typeof(UpdateProgressView),
                new PropertyMetadata(0.0));

        /// <summary>
        /// The metadata takes only a callback, so the default is false.
        /// </summary>
        public static readonly DependencyProperty ShowExpandedProgressProperty =
            DependencyProperty.RegisterAttached(
                nameof(ShowExpandedProgress),
                typeof(bool),
                typeof(UpdateProgressView),
                new PropertyMetadata(OnShowExpandedProgressChanged));

        /// <summary>
        /// A double that defaults to 0.
        /// </summary>
        public static readonly DependencyProperty ExpandDelayProperty =
            DependencyProperty.Register(
                nameof(ExpandDelay),
                typeof(double),
                typeof(UpdateProgressView),
                new PropertyMetadata(default(double)));

        public static readonly DependencyProperty AutoExpandedTimeProperty =
            DependencyProperty.Register(
                nameof(AutoExpandedTime),
                typeof(double),
                typeof(UpdateProgressView),
                new PropertyMetadata(default(double)));

        /// <summary>
        /// Whether the view expanded by itself, kept apart from expansion the user asked for.
        /// </summary>
        private bool _isAutoExpanded;
        private bool _isExpanded;

        public double ProgressValue
        {
            get => (double)GetValue(ProgressValueProperty);
            set => SetValue(ProgressValueProperty, value);
        }

        public bool ShowExpandedProgress
        {
            get => (bool)GetValue(ShowExpandedProgressProperty);
            set => SetValue(ShowExpandedProgressProperty, value);
        }

        public double ExpandDelay
        {
            get => (double)GetValue(ExpandDelayProperty);
            set => SetValue(ExpandDelayProperty, value);
        }

        public double AutoExpandedTime
        {
            get => (double)GetValue(AutoExpandedTimeProperty);
            set => SetValue(AutoExpandedTimeProperty, value);
        }

        /// <summary>
        /// What the expanded view shows is written nowhere: the view keeps whether it is expanded.
        /// </summary>
        private static void OnShowExpandedProgressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((UpdateProgressView)d)._isExpanded = (bool)e.NewValue;
    }
}
