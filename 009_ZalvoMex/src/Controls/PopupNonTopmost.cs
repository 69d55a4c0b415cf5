using System.Windows;
using System.Windows.Controls.Primitives;

namespace ZalvoMex.Controls
{
    /// <summary>
    /// This class extends the WPF Popup control. It allows you to control the behaviour of the Popup window.
    /// </summary>
    public class PopupNonTopmost : Popup
    {
        /// <summary>
        /// Gets or sets a value that indicates whether Popup overlaps the calling app.
        /// </summary>
        public static DependencyProperty TopmostProperty = DependencyProperty.Register("IsTopmost", typeof(System.Boolean), typeof(PopupNonTopmost));

        public System.Boolean IsTopmost
        {
            get => (System.Boolean)GetValue(TopmostProperty);
            set => SetValue(TopmostProperty, value);
        }
    }
}
