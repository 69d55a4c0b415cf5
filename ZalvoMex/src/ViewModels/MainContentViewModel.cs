/*
 * Host view model implementing IAdornerHostViewModel. It keeps the content view model, its width
 * and height, the close-button visibility and a close-clicked flag. For closing it holds a
 * Subject<bool>, plus a default close command alongside a close command that can be replaced.
 */
using System.Reactive.Linq;
using System.Windows.Input;
using ZalvoMex.Constants;
using ZalvoMex.Messages;
using Formula.View.Core;
using ZalvoMex.Models;
using System.Reactive.Subjects;
using ReactiveUI;
using Formula.Infrastructure.ApplicationInsights;
using Splat;

namespace ZalvoMex.ViewModels
{
    public class MainContentViewModel : CALVENIXViewModelBase, IAdornerHostViewModel
    {
        private readonly INavigateService _navigateService;

        private readonly Subject<bool> _onClosed;

        private CALVENIXViewModelBase _contentViewModel;

        private int _height;

        private bool _isCloseClicked;

        private bool _showClose;

        private int _width;
        private readonly ICommand _defaultCloseCommand;
        private ICommand _closeCommand;
    }
}
