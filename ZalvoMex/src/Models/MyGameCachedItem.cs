/*
 * A ReactiveObject holding one game id with a partners game info and a game pod; only the id is
 * fixed once set.
 */
using System.Windows;
using Formula.Data.Game;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models;
using Formula.Services.Platform;
using ZalvoMex.Services.Game;
using ReactiveUI;

namespace ZalvoMex.Models
{
    public sealed class MyGameCachedItem : ReactiveObject
    {
        private GameInfo _partnersGameInfo;
        private GamePods _gamePod;
        private readonly string _gameId;
    }
}
