/*
 * Non-abstract message dialog base that adds dependency properties for a main message, an
 * additional message and a countdown message to the shared dialog window.
 */
using System.Windows;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.Views.Bases
{
    public class MessageDialogWindowBase<TViewModel> : DialogMetroWindowBase<TViewModel>
        where TViewModel : DialogViewModelBase
    {
        public static readonly DependencyProperty ContentMessageProperty;
        public static readonly DependencyProperty AdditionalMessageProperty;
        public static readonly DependencyProperty CountdownMessageProperty;
    }
}
