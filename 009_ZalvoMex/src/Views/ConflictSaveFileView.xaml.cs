using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using Formula.View.Core;
using ZalvoMex.Views.Bases;
using ReactiveUI;

namespace ZalvoMex.Views
{
    using System.Windows.Markup;
    
    /// <summary>
    /// ConflictSaveFileView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ConflictSaveFileView : ConflictSaveFileViewBase
    {
    }
}
