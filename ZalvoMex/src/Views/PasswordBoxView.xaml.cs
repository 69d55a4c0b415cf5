using System;
using System.Windows;
using System.Windows.Controls;
using ZalvoMex.Core.Enums;
using ZalvoMex.Events;
using ZalvoMex.Models;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views
{
    /// <summary>
    /// PIN entry box; DigitCount sets the number of input cells.
    /// </summary>
    public class PasswordBoxView : PasswordBoxViewBase
    {
        //: 몇자리 입력칸을 만들 것인지 결정하는 Dependency Property
        public static readonly DependencyProperty DigitCountProperty =
            DependencyProperty.Register(nameof(DigitCount), typeof(int), typeof(PasswordBoxView), new PropertyMetadata(4, (d, e) => ((PasswordBoxView)d).Reset()));
        
        //: 입력 비밀번호가 설정비밀번호와 다를 경우 동작하는 이벤트. Control User쪽에서 처리한다.
        public static readonly RoutedEvent PasswordBoxErrorEvent =
            EventManager.RegisterRoutedEvent(nameof(PasswordBoxError), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PasswordBoxView));

        //: PasswordBoxView가 비밀번호 입력칸 데이터 처리 동작을 설정한 OwnerView에 넘겨주고,
        //: 처리 완료 후 다음 화면이동을 한다.
        public static readonly RoutedEvent PasswordBoxActivatedEvent =
            EventManager.RegisterRoutedEvent(nameof(PasswordBoxActivated), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PasswordBoxView));
        /// <summary>
        /// Raised when a password is entered, with the entered string.
        /// </summary>
        private EventHandler<string> _passwordEntered;

        /// <summary>
        /// The cells: a filled one as ●, an empty one as ○.
        /// </summary>
        private readonly TextBlock _cells = new TextBlock();

        /// <summary>
        /// Digits are typed on the keyboard; Backspace deletes the last.
        /// </summary>
        public PasswordBoxView()
        {
            Focusable = true;
            Content = _cells;
            Reset();
            Loaded += (sender, args) => Focus();
        }

        public int DigitCount
        {
            get => (int)GetValue(DigitCountProperty);
            set => SetValue(DigitCountProperty, value);
        }

        public event RoutedEventHandler PasswordBoxError
        {
            add => AddHandler(PasswordBoxErrorEvent, value);
            remove => RemoveHandler(PasswordBoxErrorEvent, value);
        }

        public event RoutedEventHandler PasswordBoxActivated
        {
            add => AddHandler(PasswordBoxActivatedEvent, value);
            remove => RemoveHandler(PasswordBoxActivatedEvent, value);
        }

        public event EventHandler<string> PasswordEntered
        {
            add => _passwordEntered += value;
            remove => _passwordEntered -= value;
        }

        /// <summary>
        /// The owner found the password wrong: the error is raised and the box empties.
        /// </summary>
        public void RaisePasswordBoxError()
        {
            RaiseEvent(new RoutedEventArgs(PasswordBoxErrorEvent, this));
            ViewModel.ClearAll();
        }

        protected override void OnTextInput(System.Windows.Input.TextCompositionEventArgs e)
        {
            if (e.Text.Length == 1 && char.IsDigit(e.Text[0]))
                ViewModel.FirstCommand.Execute(e.Text[0] - '0');
            base.OnTextInput(e);
        }

        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Back)
                ViewModel.SecondCommand.Execute(null);
            base.OnKeyDown(e);
        }

        private void Reset()
        {
            ViewModel = new PasswordBoxViewModel(DigitCount);
            ViewModel.PasswordStatusChanged += OnPasswordStatusChanged;
            ShowCells();
        }

        /// <summary>
        /// A complete password goes to the owner, then the box empties for the next one.
        /// </summary>
        private void OnPasswordStatusChanged(object sender, PasswordStatusChangedEventArgs e)
        {
            ShowCells();
            if (e.Status != PasswordStatus.Complete)
                return;

            _passwordEntered?.Invoke(this, e.Value);
            RaiseEvent(new RoutedEventArgs(PasswordBoxActivatedEvent, this));
            ViewModel.ClearAll();
        }

        private void ShowCells() => _cells.Text = new string('●', ViewModel.Items.CurrentIndex) + new string('○', DigitCount - ViewModel.Items.CurrentIndex);
    }
}
