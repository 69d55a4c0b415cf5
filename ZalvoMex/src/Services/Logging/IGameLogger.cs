/*
 * Contract for a game-aware logger. The WriteLog overloads take keyed properties, exceptions with
 * or without the game, plain messages, entity button clicks and structured payloads. The
 * WriteAllLog overloads take optional properties or a tracker. LogRunGameStarted and LogCustomMap
 * record a game start and a custom map entry for an app group.
 */
using System;
using Formula.Infrastructure.LogD.Enums;
using Formula.Data.Game;
using Formula.Services.Log.Enums;
using Formula.Services.Log.Models;
using ZalvoMex.Models;

namespace ZalvoMex.Services.Logging
{
    public interface IGameLogger
    {
        void SetLoggerName(string name);
        void WriteException(Exception exception);
        
        void WriteLog(string key, StringProps props);
        void WriteLog(Exception exception, string message);
        void WriteLog(Exception exception, string message, GameInfo gameInfo);
        void WriteLog(string message);
        void WriteLog(EntityButtonType entityButtonType, GameInfo gameInfo);
        
        void WriteAllLog(string key, StringProps props = null, string tracker = null);
        void WriteLog(Formula.Services.Log.Models.Logis.ILogisLogPayload logisLogPayload);

        void WriteAllLog(Exception exception, string message, StringProps props = null);
        void WriteAllLog(Exception exception, string message, GameInfo gameInfo, StringProps props = null);

        void LogRunGameStarted(GameInfo gameInfo, UserInfo userInfo);
        void LogCustomMap(MapCategory category, MapCustomName mapCustomName, MapCustomParams customParams, string appGroupCode, StringProps usersProps = null, NumberProps numProps = null);
    }
}
