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
    }
}
