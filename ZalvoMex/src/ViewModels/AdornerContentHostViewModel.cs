using System;
using System.Reactive;
using System.Reactive.Subjects;
using System.Windows.Input;
using Formula.Core.Extensions;
using Formula.View.Core;
using Formula.View.Core.Adorner;
using ReactiveUI;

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
        private ICommand _closedCommand;

        public AdornerContentHostViewModel(INavigateService navigateService)
        {
            _navigateService = navigateService;
            _onClosed = new Subject<bool>();
            _canClose = true;
            _closeCommand = CommandFactory.Create(() =>
            {
                if (_canClose)
                {
                    _isCloseClicked = true;
                    Close();
                }
            });
        }

        public bool ShowClose { get => _showClose; set => this.RaiseAndSetIfChanged(ref _showClose, value); }

        public bool CanClose { get => _canClose; set => this.RaiseAndSetIfChanged(ref _canClose, value); }

        public int Width { get => _width; set => this.RaiseAndSetIfChanged(ref _width, value); }

        public int Height { get => _height; set => this.RaiseAndSetIfChanged(ref _height, value); }

        /// <summary>
        /// The view model shown in the adorner; null when the host is closed.
        /// </summary>
        public CALVENIXViewModelBase ContentViewModel { get => _contentViewModel; set => this.RaiseAndSetIfChanged(ref _contentViewModel, value); }

        /// <summary>
        /// The close button's command, refused while the host can't close.
        /// </summary>
        public ICommand CloseCommand => _closeCommand;

        /// <summary>
        /// Run by the view when the adorner closed other than by the close button.
        /// </summary>
        public ICommand ClosedCommand => _closedCommand ?? (_closedCommand = CommandFactory.Create(Close));

        /// <summary>
        /// Run by the view once the content is shown.
        /// </summary>
        public ICommand LoadedCommand => _loadedCommand ?? (_loadedCommand = CommandFactory.Create(() => _contentViewModel?.OnOpened()));

        /// <summary>
        /// Tells, on each close, whether it came from the close button.
        /// </summary>
        public IObservable<bool> Closed => _onClosed;

        private void Close()
        {
            var content = _contentViewModel;
            if (content == null)
            {
                return;
            }

            ContentViewModel = null;
            content.OnClosed();
            var isCloseClicked = _isCloseClicked;
            _isCloseClicked = false;
            _onClosed.OnNext(isCloseClicked);
        }
    }
}
