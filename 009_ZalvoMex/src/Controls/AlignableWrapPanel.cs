using System.Windows;
using System.Windows.Controls;

namespace ZalvoMex.Controls
{
    public partial class AlignableWrapPanel : Panel
    {
        public static readonly DependencyProperty HorizontalContentAlignmentProperty
            = DependencyProperty.Register(
                nameof(HorizontalContentAlignment),
                typeof(HorizontalAlignment),
                typeof(AlignableWrapPanel),
                new PropertyMetadata(HorizontalAlignment.Center));

        public HorizontalAlignment HorizontalContentAlignment
        {
            get => (HorizontalAlignment)GetValue(HorizontalContentAlignmentProperty);
            set => SetValue(HorizontalContentAlignmentProperty, value);
        }
    }
}
