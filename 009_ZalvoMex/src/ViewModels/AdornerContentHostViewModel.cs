using System.Reactive;
using System.Reactive.Subjects;
using System.Windows.Input;
using Formula.Core.Extensions;
using Formula.View.Core;
using Formula.View.Core.Adorner;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Hosts content in an adorner and reports close through an observable.
    /// </summary>
    public class AdornerContentHostViewModel : CALVENIXViewModelBase, IAdornerContentHostViewModel
    {
        private readonly INavigateService _navigateService;
        /// <summary>
        /// Emits when the host closes.
        /// </summary>
        private readonly Subject<bool> _onClosed;
        private CALVENIXViewModelBase _contentViewModel;
        private int _height;
        /// <summary>
        /// Tells a close from the button apart from other closes.
        /// </summary>
        private bool _isCloseClicked;
        private bool _showClose;
        private int _width;
        private bool _canClose;
        private readonly ICommand _closeCommand;
        private ICommand _loadedCommand;
    }
}
