/*
 * Declares a single asynchronous call that sends the pre-order multi-play information for the game
 * group it is given.
 */
using System.Threading.Tasks;

using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using ZalvoMex.Core.Enums;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Menu;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.WebService;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Services
{
    public interface IGamePreOrderService
    {
        Task SendPreOrderMultiPlayInfoAsync(GroupId groupId);
    }
}
