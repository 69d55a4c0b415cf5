using System.Windows;
using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.Views.Bases
{
    public partial class MessageDialogWindow<TViewModel> : DialogWindowBase<TViewModel>
        where TViewModel : DialogViewModelBase
    {
        /// <summary>
        /// String messages default to null, which leaves them blank until set.
        /// </summary>
        public static readonly DependencyProperty ContentMessageProperty =
            DependencyProperty.RegisterAttached(
                nameof(ContentMessage),
                typeof(string),
                typeof(MessageDialogWindow<TViewModel>),
                new PropertyMetadata(default(string)));

        public static readonly DependencyProperty AdditionalMessageProperty =
            DependencyProperty.RegisterAttached(
                nameof(AdditionalMessage),
                typeof(string),
                typeof(MessageDialogWindow<TViewModel>),
                new PropertyMetadata(default(string)));

        /// <summary>
        /// Holds the countdown text.
        /// </summary>
        public static readonly DependencyProperty CountdownMessageProperty =
            DependencyProperty.RegisterAttached(
                nameof(CountdownMessage),
                typeof(string),
                typeof(MessageDialogWindow<TViewModel>),
                new PropertyMetadata(default(string)));

        public string ContentMessage
        {
            get => (string)GetValue(ContentMessageProperty);
            set => SetValue(ContentMessageProperty, value);
        }

        public string AdditionalMessage
        {
            get => (string)GetValue(AdditionalMessageProperty);
            set => SetValue(AdditionalMessageProperty, value);
        }

        public string CountdownMessage
        {
            get => (string)GetValue(CountdownMessageProperty);
            set => SetValue(CountdownMessageProperty, value);
        }
    }
}
