using System;
using System.Collections.Concurrent;
using System.Windows.Input;
using Formula.View.Core;
using ZalvoMex.Events;
using ZalvoMex.Models;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// View model for PIN entry boxes; _size is the number of digits.
    /// </summary>
    public class PasswordBoxViewModel : CALVENIXViewModelBase
    {
        private readonly int _size;

        /// <summary>
        /// The digits entered so far.
        /// </summary>
        private NumericPassword _items;
        private readonly ICommand _firstCommand;
        private readonly ICommand _secondCommand;
        /// <summary>
        /// Raised when the password status changes.
        /// </summary>
        private EventHandler<PasswordStatusChangedEventArgs> _passwordStatusChanged;
    }
}
