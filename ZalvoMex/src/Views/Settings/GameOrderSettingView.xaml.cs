using System.Reactive.Disposables;
using System.Windows;
using ZalvoMex.Events;
using ZalvoMex.Services;
using ZalvoMex.ViewModels.Settings;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views.Settings
{
    /// <summary>
    /// GameOrderSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GameOrderSettingView : GameOrderSettingViewBase
    {
        /// <summary>
        /// Held in a field so the same handler can be detached.
        /// </summary>
        private DraggedEventHandler _draggedHandler;

        public GameOrderSettingView()
        {
            InitializeComponent();
        }
    }
}
