/*
 * Declares the overlay's message and corner radius as dependency properties for its markup to
 * bind.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalvoMex.Controls
{
    /// <summary>
    /// LoadingOverlay.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LoadingOverlay : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Registered under the literal "Message", which has to stay equal to the CLR property's
        /// name.
        /// </summary>
        public static readonly DependencyProperty MessageProperty
            = DependencyProperty.Register(
                "Message",
                typeof(string),
                typeof(LoadingOverlay));

        /// <summary>
        /// No metadata, so the default is a CornerRadius of 0 on all four corners.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register(
                nameof(CornerRadius),
                typeof(CornerRadius),
                typeof(LoadingOverlay));

        #endregion

        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }
}
