using System.Windows.Input;
using Formula.Services.Log.Handlers;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;
using ZalvoMex.Views.Interfaces;

namespace ZalvoMex.Views
{
    /// <summary>
    /// PurpleOnView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PurpleOnView : PurpleOnViewBase, IViewMouseEvent
    {
        /// <summary>
        /// Readonly, so it must be assigned in the constructor.
        /// </summary>
        private readonly ILogHandler _logHandler;

        public PurpleOnView()
        {
            InitializeComponent();
            _logHandler = LogHandler;
        }

        /// <summary>
        /// Nothing of the panel closes on a click elsewhere, so the mouse down is left to the shell.
        /// </summary>
        public bool HandleMouseDownEvent(MouseButtonEventArgs args) => false;
    }
}
