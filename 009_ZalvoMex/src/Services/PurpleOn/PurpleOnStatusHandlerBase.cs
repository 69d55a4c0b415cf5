using Formula.Core.Types;
using Formula.Data.Purple;
using log4net;
using ZalvoMex.Compatibility;
using ZalvoMex.Compatibility.Utils;
using ZalvoMex.Game.Pipeline.Builder;
using Splat;

namespace ZalvoMex.Services.PurpleOn
{
    /// <summary>
    /// Base link of the status handler chain; _handler holds the next link, or null at the end of
    /// the chain.
    /// </summary>
    public class PurpleOnStatusHandlerBase : IPurpleOnStatusHandler
    {
        #region Private fields
        private IPurpleOnStatusHandler _handler;
        private readonly PurpleOnContext _purpleOnContext;
        #endregion
    }
}
