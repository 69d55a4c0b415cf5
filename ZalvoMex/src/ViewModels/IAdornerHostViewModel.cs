/*
 * Contract for a host showing a content view model at a set size, with close button, close
 * commands and a Closed stream.
 */
using Formula.View.Core;
using System;
using System.Reactive;
using System.Windows.Input;

namespace ZalvoMex.ViewModels
{
    public interface IAdornerHostViewModel
    {
        bool ShowClose { get; set; }
        ICommand CloseCommand { get; }
        ICommand ClosedCommand { get; }
        IObservable<bool> Closed { get; }
        int Width { get; set; }
        int Height { get; set; }
        CALVENIXViewModelBase ContentViewModel { get; set; }
    }
}
