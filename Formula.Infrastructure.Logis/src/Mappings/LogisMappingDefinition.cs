/*
 * Base for one-key mappings where a subclass supplies CreateBaseCore and ApplyCore. Unlike the
 * category base, a null payload is rejected with PayloadNull and ApplyCore is never called.
 */
using Formula.Infrastructure.Logis.Extensions;
using Formula.Infrastructure.Logis.Models;
using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Services.Log.Models.Logis;

namespace Formula.Infrastructure.Logis.Mappings
{
    public abstract class LogisMappingDefinition<TPayload> : ILogisMappingDefinition<TPayload>
        where TPayload : class, ILogisLogPayload
    {
        /// <summary>
        /// Returns default(LogisLogKeys) unless overridden.
        /// </summary>
        public virtual LogisLogKeys Key { get; }
        
        protected abstract LogisLogBase CreateBaseCore(LogisContext context);
        protected abstract void ApplyCore(TPayload payload, LogisLogBase log, LogisContext context);

        public LogisLogBase CreateBase(LogisContext context)
        {
            return CreateBaseCore(context);
        }

        public LogisApplyResult Apply(ILogisLogPayload? payload, LogisLogBase log, LogisContext context)
        {
            if (payload is null)
                return LogisApplyResult.PayloadNull;

            // A non-null payload of another type is rejected before any field is touched.
            if (payload is not TPayload typed)
                return LogisApplyResult.PayloadTypeMismatch;

            // typed is a TPayload, so this calls the typed overload, which checks log and context
            // next.
            return Apply(typed, log, context);
        }

        public LogisApplyResult Apply(TPayload payload, LogisLogBase log, LogisContext context)
        {
            if (payload is null)
                return LogisApplyResult.PayloadNull;
            if (log is null)
                return LogisApplyResult.LogNull;
            if (context is null)
                return LogisApplyResult.ContextNull;
            
            ApplyCore(payload, log, context);
            return LogisApplyResult.Applied;
        }
        
        /// <summary>
        /// Uses the UnKnown category's id and name unless a subclass overrides them.
        /// </summary>
        public virtual int LogId { get; } = LogisCategoryType.UnKnown.GetId();

        public virtual string LogName { get; } = LogisCategoryType.UnKnown.GetName();
    }
}
