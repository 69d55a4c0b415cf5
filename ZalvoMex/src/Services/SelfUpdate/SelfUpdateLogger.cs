/*
 * Formats self-update log lines with a fixed [SelfUpdate] prefix and writes them as debug or error
 * entries through the log handler.
 */
using System;
using System.Linq;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models;
using Formula.Services.Log.Models.Logis;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Writes self-update logs through the log handler.
    /// </summary>
    public class SelfUpdateLogger : ISelfUpdateLogger
    {
        private const string Tag = "[SelfUpdate]";

        private readonly ILogHandler _logHandler;

        public SelfUpdateLogger(ILogHandler logHandler)
        {
            _logHandler = logHandler;
        }

        /// <summary>
        /// Only the payload's Key is written.
        /// </summary>
        public void WriteLog(ILogisLogPayload payload) => _logHandler.Debug($"{Tag} {payload.Key}");

        public void WriteException(Exception exception) => _logHandler.WriteError($"{Tag} {exception}");

        public void WriteLog(string message) => _logHandler.Debug($"{Tag} {message}");

        public void WriteLog(Exception exception, string message) => _logHandler.WriteError($"{Tag} {message}: {exception}");

        /// <summary>
        /// Adds an [Update] tag after the prefix.
        /// </summary>
        public void WriteUpdateLog(string message) => _logHandler.Debug($"{Tag}[Update] {message}");

        /// <summary>
        /// Goes through WriteError, with the formatted props placed before the exception.
        /// </summary>
        public void WriteAllErrorLog(Exception exception, string message, StringProps props = null) => _logHandler.WriteError($"{Tag} {message}{Format(props)}: {exception}");

        public void WriteAllLog(string pageName, string message, StringProps props = null) => _logHandler.Debug($"{Tag}[{pageName}] {message}{Format(props)}");

        /// <summary>
        /// Null props add nothing; otherwise a space and the pairs follow. Example: message "copy"
        /// with props {a: 1, b: 2} gives "[SelfUpdate] copy a=1, b=2".
        /// </summary>
        private static string Format(StringProps props) => props == null ? string.Empty : " " + string.Join(", ", props.Select(x => $"{x.Key}={x.Value}"));
    }
}
