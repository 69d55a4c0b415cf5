using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Pages;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Writes self-update logs through the log handler.
    /// </summary>
    public class SelfUpdateLogger : ISelfUpdateLogger
    {
        private readonly ILogHandler _logHandler;
    }
}
