/*
 * Formats game activity into text lines for the local log handler, each prefixed with the logger's
 * name, and also passes structured payloads to the LogD handler. The WriteLog and WriteAllLog
 * overloads all lead to Format and Join: properties become comma-joined key=value pairs.
 * Exceptions go to the error level with their full text, and other messages go to the debug level.
 * The name is read at each write, so SetLoggerName must run first for entries to carry it.
 */
using System;
using System.Linq;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using ZalvoMex.Handlers;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.Game;
using Formula.Data.Game;
using Formula.Infrastructure.LogD.Enums;
using Formula.Services.Log.Models;
using ZalvoMex.Managers;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Params;
using Formula.Services.Log.Models.Logis.Payloads;
using ZalvoMex.Models;
using Formula.Services.Log.Enums;
using ILogDHandler = ZalvoMex.Handlers.ILogDHandler;

namespace ZalvoMex.Services.Logging
{
    /// <summary>
    /// Writes game activity to the local log, to the LogD handler and to AppsFlyer.
    /// </summary>
    public class GameLogger: IGameLogger
    {
        private readonly IAppsFlyerHandlerManager _appsFlyerHandlerManager;
        private readonly IGameUserContext _gameUserContext;
        private readonly ILogDHandler _logDHandler;
        private readonly ILogHandler _logHandler;
        
        /// <summary>
        /// Set with SetLoggerName; it names the source of each entry.
        /// </summary>
        private string _loggerName;

        public GameLogger(IAppsFlyerHandlerManager appsFlyerHandlerManager, IGameUserContext gameUserContext, ILogDHandler logDHandler, ILogHandler logHandler)
        {
            _appsFlyerHandlerManager = appsFlyerHandlerManager;
            _gameUserContext = gameUserContext;
            _logDHandler = logDHandler;
            _logHandler = logHandler;
        }

        /// <summary>
        /// Until this is called, the prefix is "[]", because interpolating a null name gives an
        /// empty string.
        /// </summary>
        public void SetLoggerName(string name) => _loggerName = name;

        /// <summary>
        /// ToString includes the exception's type, message and stack trace.
        /// </summary>
        public void WriteException(Exception exception) => _logHandler.WriteError(Format(exception.ToString()));

        public void WriteLog(string key, StringProps props) => _logHandler.Debug(Format($"{key} {Join(props)}"));

        public void WriteLog(Exception exception, string message) => _logHandler.WriteError(Format($"{message} {exception}"));

        /// <summary>
        /// A null gameInfo gives "[]" in place of the game id.
        /// </summary>
        public void WriteLog(Exception exception, string message, GameInfo gameInfo) => WriteLog(exception, $"{message} [{gameInfo?.GameId}]");

        public void WriteLog(string message) => _logHandler.Debug(Format(message));

        public void WriteLog(EntityButtonType entityButtonType, GameInfo gameInfo) => WriteLog($"{entityButtonType} [{gameInfo?.GameId}]");

        public void WriteAllLog(string key, StringProps props = null, string tracker = null)
        {
            // With a tracker, key "A" and tracker "T" become "A (T)" ahead of the joined
            // properties.
            WriteLog(tracker == null ? key : $"{key} ({tracker})", props);
        }

        public void WriteLog(ILogisLogPayload logisLogPayload)
        {
            // The local log gets only the key's name; the full payload goes to LogD on the next
            // line.
            WriteLog(logisLogPayload.Key.ToString());
            _logDHandler.WriteLog(logisLogPayload);
        }

        public void WriteAllLog(Exception exception, string message, StringProps props = null)
        {
            WriteLog(exception, $"{message} {Join(props)}");
        }

        public void WriteAllLog(Exception exception, string message, GameInfo gameInfo, StringProps props = null)
        {
            WriteLog(exception, $"{message} {Join(props)}", gameInfo);
        }

        public void LogRunGameStarted(GameInfo gameInfo, UserInfo userInfo)
        {
            // gameInfo and userInfo are dereferenced, so both must be non-null; the OS fields come
            // from Environment.OSVersion, e.g. a Platform of "Win32NT".
            WriteLog(new GamePayload
            {
                Key = LogisLogKeys.RunGameStarted,
                GameId = gameInfo.GameId,
                AppGroupCode = gameInfo.AppGroupCode,
                ActionUserId = userInfo.UserId,
                UserCountryCode = userInfo.Country,
                UserAge = userInfo.Age,
                OsName = Environment.OSVersion.Platform.ToString(),
                OsVersion = Environment.OSVersion.Version.ToString()
            });
        }

        public void LogCustomMap(MapCategory category, MapCustomName mapCustomName, MapCustomParams customParams, string appGroupCode, StringProps usersProps = null, NumberProps numProps = null)
        {
            // A null numProps becomes an empty set, so the line then ends with nothing after the
            // user props.
            WriteLog($"{category} {mapCustomName} [{appGroupCode}] {Join(usersProps)} {string.Join(",", (numProps ?? new NumberProps()).Select(x => $"{x.Key}={x.Value}"))}");
        }

        private string Format(string message) => $"[{_loggerName}] {message}";

        /// <summary>
        /// Null props give an empty string; props {gameId=A, mode=B} give "gameId=A,mode=B", in the
        /// order the props enumerate.
        /// </summary>
        private static string Join(StringProps props) => props == null ? string.Empty : string.Join(",", props.Select(x => $"{x.Key}={x.Value}"));
    }
}
