using System.Windows;
using System.Windows.Controls;

namespace ZalvoMex.Controls
{
    public partial class OverflowTextBlock : TextBlock
    {
        public static readonly DependencyProperty IsOverflowProperty
            = DependencyProperty.Register(
                nameof(IsOverflow),
                typeof(bool),
                typeof(OverflowTextBlock),
                new PropertyMetadata(false));

        public bool IsOverflow
        {
            get => (bool)GetValue(IsOverflowProperty);
            set => SetValue(IsOverflowProperty, value);
        }
    }
}
