/*
 * Lets the user type the hide shortcut into a box. A key press builds text such as "Ctrl+Shift+H"
 * from the key and the held modifiers and checks it against the shortcut pattern. A match is
 * handed to the agent service to save. EditingState and ErrorMessage report the outcome, while
 * focus and blur set Edit and Normal and clear the error.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using ReactiveUI;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using CefSharp;
using Formula.Data;
using Formula.Services.Log.Handlers;
using Formula.Utilities;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using Formula.View.Core;
using ZalvoMex.Services.Agent;

namespace ZalvoMex.ViewModels.Settings.OptionControls
{
    using Formula.Core;
    using Formula.Core.Extensions;

    using Formula.Core.IoC;
    using ZalvoMex.Core.Enums;
    using Formula.Data.Game;

    public partial class OptionPurpleHideViewModel : CALVENIXViewModelBase
    {
        /// <summary>
        /// Built once per instance. For example "Ctrl+Alt+F12" and "Shift+D1" match, "Ctrl+Space"
        /// fails because Space is not a single letter, and "F5" fails because at least one modifier
        /// is required.
        /// </summary>
        private readonly Regex _bossKeyRegex;

        private readonly IPurpleZoneAgentService _purpleZoneAgentService;

        private EditingState _editingState;

        private string _errorMessage;

        private string _shortcutInputKey;

        /// <summary>
        /// Key presses, focus and blur on the hide-shortcut box drive the editing state and the
        /// error message.
        /// </summary>
        public OptionPurpleHideViewModel()
        {
            // A shortcut is one or more of Ctrl, Alt and Shift with one letter, digit or function key.
            _bossKeyRegex = new Regex(@"^((Ctrl|Alt|Shift)\+)+([A-Z]|D[0-9]|F[0-9]{1,2})$");
            // Resolved at construction, so the container must already hold the agent service when
            // this object is built.
            _purpleZoneAgentService = IoC.Resolve<IPurpleZoneAgentService>();
            KeyDownCommand = CommandFactory.Create(param => OnKeyDownAsync(param as KeyEventArgs));
            GotFocusCommand = CommandFactory.Create(() => OnGotFocusAction());
            LostFocusCommand = CommandFactory.Create(() => OnLostFocusAction());
        }

        public ICommand KeyDownCommand { get; }

        public ICommand GotFocusCommand { get; }

        public ICommand LostFocusCommand { get; }

        public EditingState EditingState { get => _editingState; private set => this.RaiseAndSetIfChanged(ref _editingState, value); }

        public string ErrorMessage { get => _errorMessage; private set => this.RaiseAndSetIfChanged(ref _errorMessage, value); }

        public string ShortcutInputKey { get => _shortcutInputKey; private set => this.RaiseAndSetIfChanged(ref _shortcutInputKey, value); }

        /// <summary>
        /// A key pressed with its modifiers makes the shortcut; a valid one is saved through the agent.
        /// A modifier alone waits for the key.
        /// </summary>
        private async Task OnKeyDownAsync(KeyEventArgs args)
        {
            // While Alt is held WPF reports Key.System and puts the real key in SystemKey, so
            // Alt+H gives H here.
            var key = args.Key == Key.System ? args.SystemKey : args.Key;
            // A lone modifier returns before Handled is set, so neither the text nor the state
            // changes.
            if (key == Key.LeftCtrl || key == Key.RightCtrl || key == Key.LeftAlt || key == Key.RightAlt || key == Key.LeftShift || key == Key.RightShift)
                return;

            // Marks the key as consumed so the box does not also insert it as typed text.
            args.Handled = true;
            var modifiers = args.KeyboardDevice.Modifiers;
            // Modifiers always come out as Ctrl, Alt, Shift whatever order they were pressed in,
            // followed by the Key name; for example Shift+Ctrl+1 gives "Ctrl+Shift+D1".
            ShortcutInputKey = string.Concat((modifiers.HasFlag(ModifierKeys.Control) ? "Ctrl+" : string.Empty),
                                             (modifiers.HasFlag(ModifierKeys.Alt) ? "Alt+" : string.Empty),
                                             (modifiers.HasFlag(ModifierKeys.Shift) ? "Shift+" : string.Empty), key);
            // Text that fails the pattern is never sent to the agent.
            if (!_bossKeyRegex.IsMatch(ShortcutInputKey))
            {
                EditingState = EditingState.Error;
                ErrorMessage = "Use Ctrl, Alt or Shift with a letter, a digit or a function key.";
            }
            else if (await _purpleZoneAgentService.SaveShortcutBossKeyAsync(ShortcutInputKey))
            {
                // The agent reported the save as done.
                EditingState = EditingState.Normal;
                ErrorMessage = null;
            }
            else
            {
                // The text was valid but the agent's save returned false.
                EditingState = EditingState.Error;
                ErrorMessage = "The shortcut could not be saved.";
            }
        }

        private void OnGotFocusAction()
        {
            // Focus puts the box into editing and drops any earlier error.
            EditingState = EditingState.Edit;
            ErrorMessage = null;
        }

        private void OnLostFocusAction()
        {
            EditingState = EditingState.Normal;
            ErrorMessage = null;
        }
    }
}
