using System.Windows;
using Formula.Data.Game;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models;
using Formula.Services.Platform;
using Formula.Services.Platform.Data.Partners;
using Formula.Updaters.MyGameEnter;
using ZalvoMex.Controls.Contents.Viewmodel;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Modules.Processers;
using ZalvoMex.Services.Modules.Processers.Models;
using ZalvoMex.Services.Modules.Processers.Process;
using ZalvoMex.Services.Modules.Processers.Validators.DropCreateClient;
using ZalvoMex.UI;
using ZalvoMex.Views.PopUp.CommonError;
using ReactiveUI;

namespace ZalvoMex.Models
{
    /// <summary>
    /// _gameId is readonly and identifies the item. The game info and pod fields can be replaced as
    /// state changes.
    /// </summary>
    public sealed class MyGameCachedItem : ReactiveObject
    {
        private GameInfo _partnersGameInfo;
        private GamePods _gamePod;
        private readonly string _gameId;
    }
}
