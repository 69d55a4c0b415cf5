using Formula.Services.Log.Handlers;
using Newtonsoft.Json;
using ZalvoMex.Models;
using ZalvoMex.Models.AppsLogD;
using ZalvoMex.Services.Web;
using ZalvoMex.Utilities;
using Splat;
using ZalvoMex.Models.WebControl;
using ZalvoMex.Models.WebControl.JSONObjects;
using ZalvoMex.Cef.CefEvents;
using Formula.Services.Log.Extensions;

namespace ZalvoMex.CefBindObjects
{
    public class BindObjectBase
    {
        /// <summary>
        /// Resolved as each instance is built; null if no ILogHandler is registered yet.
        /// </summary>
        private readonly ILogHandler _logHandler = Locator.Current.GetService<ILogHandler>();
    }
}
