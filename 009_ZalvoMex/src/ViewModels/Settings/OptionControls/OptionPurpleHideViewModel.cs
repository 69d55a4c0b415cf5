using System.Diagnostics.CodeAnalysis;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using CefSharp;
using Formula.Core.Diagnostics;
using Formula.Data;
using Formula.Services.Agent;
using Formula.Services.Log.Handlers;
using Formula.Utilities;
using ZalvoMex.Configuration;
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
    using Formula.Domain.Agent;
    using ZalvoMex.Core.Enums;
    using ZalvoMex.Services.Analytics;
    using ZalvoMex.Services.Localize;
    using Formula.Data.Game;

    public partial class OptionPurpleHideViewModel : CALVENIXViewModelBase
    {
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
            KeyDownCommand = CommandFactory.Create(param => OnKeyDownAsync(param as KeyEventArgs));
            GotFocusCommand = CommandFactory.Create(() => OnGotFocusAction());
            LostFocusCommand = CommandFactory.Create(() => OnLostFocusAction());
        }

        public ICommand KeyDownCommand { get; }

        public ICommand GotFocusCommand { get; }

        public ICommand LostFocusCommand { get; }
    }
}
