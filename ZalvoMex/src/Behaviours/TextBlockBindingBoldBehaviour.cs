/*
 * Declares two properties of a TextBlock behaviour, each with its own change callback.
 * OriginalText is a string, and ParentVisibility is typed as UIElement.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Formula.Services.Log.Handlers;
using ZalvoMex.Resources.Messages;
using Splat;

namespace ZalvoMex.Behaviours
{
    public partial class TextBlockBindingBoldBehaviour : Behavior<TextBlock>
    {
        public static readonly DependencyProperty OriginalTextProperty = DependencyProperty.Register("OriginalText", typeof(string), typeof(TextBlockBindingBoldBehaviour), new PropertyMetadata(OnOriginalTextPropertyChanged));
        public static readonly DependencyProperty ParentVisibilityProperty = DependencyProperty.Register("ParentVisibility", typeof(UIElement), typeof(TextBlockBindingBoldBehaviour), new PropertyMetadata(OnParentVisibilityPropertyChanged));
    }
}
