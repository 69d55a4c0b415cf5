using Formula.Core.Types;
using log4net;
using Splat;
using Formula.Agents.PurpleOn.Models;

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

        public PurpleOnStatusHandlerBase(PurpleOnContext purpleOnContext)
        {
            _purpleOnContext = purpleOnContext;
        }

        /// <summary>
        /// Appends the handler at the end of the chain.
        /// </summary>
        public void Add(IPurpleOnStatusHandler handler)
        {
            if (_handler == null)
                _handler = handler;
            else
                _handler.Add(handler);
        }

        /// <summary>
        /// A status goes to the context; everything goes on to the next link.
        /// </summary>
        public virtual void Handle<T>(T type)
        {
            if (type is PurpleOnStatus status)
                _purpleOnContext.Status = status;
            _handler?.Handle(type);
        }
    }
}
