using System.Reactive.Linq;
using ZalvoMex.Core.Util;
using ZalvoMex.Events;
using ZalvoMex.Services.Mapping;
using ZalvoMex.Newsets.Model;
using ZalvoMex.Services.ContextSupplier;
using ZalvoMex.Services.Windows;
using ZalvoMex.Utils;
using ReactiveUI;
using Splat;
using Formula.View.Core;
using ZalvoMex.Constants.Strings;
using ZalvoMex.Controls.Community;
using ZalvoMex.Models;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Widgets;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// horizontal, vertical navigation menu viewmodel의 부모
    /// </summary>
    public class NavigationMenuViewModelBase : CALVENIXViewModelBase
    {
        /// <summary>
        /// Navigation context shared by the horizontal and vertical menus.
        /// </summary>
        internal INavigationViewContext NavigationViewContext;
    }
}
