using ZalvoMex.Events;
using ZalvoMex.Models;
using ZalvoMex.Services.Community;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Services.Talk;
using Splat;
using System.Reactive.Linq;
using Formula.Services.CALVENIXMenu;
using Purple.Services.Menu.Constants;

namespace ZalvoMex.Services.Menu
{
    /// <summary>
    /// Updates badge counts on the navigation view context.
    /// </summary>
    public class MenuBadgeService : IMenuBadgeService
    {
        private readonly INavigationViewContext _navigationViewContext;
    }
}
