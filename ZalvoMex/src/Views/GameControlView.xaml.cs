/*
 * Code-behind for the game control view. The constructor only loads the XAML layout. The view
 * implements IViewMouseEvent by returning false from HandleMouseDownEvent, so it never claims a
 * mouse down and every press is left to the shell's own handling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

using PurpleStyles.Controls;
using Formula.Core.Extensions;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.ViewModels.Bases;
using Formula.Core;
using ZalvoMex.Controls;
using CefSharp;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using DynamicData;
using DynamicData.Binding;
using Formula.Core.IoC;
using Formula.Data;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.Utilities;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Install;
using ReactiveUI;
using Formula.Infrastructure.LogD;
using IO = System.IO;
using System.Windows.Annotations;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.WebService;
using ZalvoMex.ViewModels;
using Formula.View.Core;
using Formula.View.Core.Extensions;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Properties;
using ZalvoMex.Views.Bases;
using ZalvoMex.Views.Interfaces;

namespace ZalvoMex.Views
{
    using System.Windows.Markup;
    
    public partial class GameControlView : GameControlViewBase, IViewMouseEvent
    {
        /// <summary>
        /// Both handlers are created once and live as long as the view.
        /// </summary>
        private readonly AppSettingProcessor _appSettingProcessor;
        
        private readonly StoryBoardBeginHandler _storyBoardBeginHandler;

        public GameControlView()
        {
            // Builds the controls declared in XAML; nothing in this class may touch a named
            // control before this call.
            InitializeComponent();
        }

        /// <summary>
        /// Nothing of the controls closes on a click elsewhere, so the mouse down is left to the shell.
        /// </summary>
        public bool HandleMouseDownEvent(MouseButtonEventArgs args) => false;
    }
}
