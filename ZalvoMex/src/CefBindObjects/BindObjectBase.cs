/*
 * A base for browser-bound objects that takes its log handler from Splat when constructed.
 */
using Formula.Services.Log.Handlers;
using Newtonsoft.Json;
using ZalvoMex.Models;
using Splat;

namespace ZalvoMex.CefBindObjects
{
    public class BindObjectBase
    {
        private readonly ILogHandler _logHandler = Locator.Current.GetService<ILogHandler>();
    }
}
