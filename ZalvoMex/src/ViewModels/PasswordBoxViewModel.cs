/*
 * Holds a fixed-size numeric password entry and reports each change through PasswordStatusChanged.
 * The two commands call Fill and Clear. NumericPassword decides whether a digit fits or a deletion
 * is possible, and only a successful change raises an event. Filling the last cell raises Fill and
 * then Complete with the whole password, and ClearAll raises ClearAll at index 0.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Input;
using Formula.View.Core;
using ZalvoMex.Core.Enums;
using ZalvoMex.Events;
using ZalvoMex.Models;

namespace ZalvoMex.ViewModels
{
    public class PasswordBoxViewModel : CALVENIXViewModelBase
    {
        private readonly int _size;

        private NumericPassword _items;
        private readonly ICommand _firstCommand;
        private readonly ICommand _secondCommand;
        private EventHandler<PasswordStatusChangedEventArgs> _passwordStatusChanged;

        /// <summary>
        /// The first command enters the digit it is given, the second deletes the last one.
        /// </summary>
        public PasswordBoxViewModel(int size)
        {
            _size = size;
            _items = new NumericPassword(size);
            // The view passes an int; a parameter that Convert.ToInt32 cannot convert throws.
            _firstCommand = CommandFactory.Create(param => Fill(Convert.ToInt32(param)));
            _secondCommand = CommandFactory.Create(Clear);
        }

        public event EventHandler<PasswordStatusChangedEventArgs> PasswordStatusChanged
        {
            add => _passwordStatusChanged += value;
            remove => _passwordStatusChanged -= value;
        }

        public NumericPassword Items => _items;

        public ICommand FirstCommand => _firstCommand;

        public ICommand SecondCommand => _secondCommand;

        /// <summary>
        /// Empties the box for the next entry.
        /// </summary>
        public void ClearAll()
        {
            _items.ClearAll();
            Raise(PasswordStatus.ClearAll, 0, null);
        }

        /// <summary>
        /// The last digit completes the password, which is then told whole.
        /// </summary>
        private void Fill(int digit)
        {
            if (!_items.Fill(digit))
                return;

            // With CurrentIndex counting the filled cells, the digit just stored sits at
            // CurrentIndex - 1, so the first digit reports index 0.
            Raise(PasswordStatus.Fill, _items.CurrentIndex - 1, digit.ToString());
            // Complete is raised after Fill and reports the full size as its index, with the
            // password text as its value.
            if (_items.IsComplete)
                Raise(PasswordStatus.Complete, _size, _items.ToString());
        }

        private void Clear()
        {
            if (_items.ClearLast())
                Raise(PasswordStatus.Clear, _items.CurrentIndex, null);
        }

        /// <summary>
        /// Runs on the calling thread with this view model as sender, and does nothing when there
        /// are no subscribers.
        /// </summary>
        private void Raise(PasswordStatus status, int index, string value) =>
            _passwordStatusChanged?.Invoke(this, new PasswordStatusChangedEventArgs(status, index, value));
    }
}
