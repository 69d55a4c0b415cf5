using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using Formula.Services.Platform.Services;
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
        /// <summary>
        /// Each radio button chooses its direction of the sync.
        /// </summary>
        public ConflictSaveFileView()
        {
            InitializeComponent();
            FromCloudToPCRadioBtn.Checked += (sender, e) => ViewModel.FileSyncDirection = FileSyncDirection.FromCloudToPC;
            FromPCToCloudRadioBtn.Checked += (sender, e) => ViewModel.FileSyncDirection = FileSyncDirection.FromPCToCloud;
        }
    }
}
