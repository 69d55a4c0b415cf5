/*
 * Base for category definitions that fill a log differently for each key. A subclass names its
 * category, registers a handler per key, and writes fields through SetLogisLogData. Apply checks
 * its inputs, casts the payload to TPayload, and runs the registered handler or else ApplyDefault.
 * LogId and LogName are resolved once from the category at construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Formula.Infrastructure.Logis.Extensions;
using Formula.Infrastructure.Logis.Models;
using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Services.Log.Models.Logis;

namespace Formula.Infrastructure.Logis.Mappings
{
    public abstract class LogisCategoryDefinitionBase<TPayload> : ILogisCategoryDefinition
        where TPayload : class, ILogisLogPayload
    {
        /// <summary>
        /// Keyed per log key; a key with no entry goes to ApplyDefault instead.
        /// </summary>
        private readonly Dictionary<LogisLogKeys, Action<TPayload, LogisLogBase, LogisContext>> _handlers = new();
        
        protected LogisCategoryDefinitionBase(LogisDefinitionCategory logisDefinitionCategory)
        {
            Category = logisDefinitionCategory;
            // LogId and LogName are derived here once, not looked up on each log.
            var category = logisDefinitionCategory.ToCategoryType();
            LogId = category.GetId();
            LogName = category.GetName();
        }

        public LogisDefinitionCategory Category { get; }

        public int LogId { get; }
                
        public string LogName { get; }

        public virtual LogisLogBase? CreateBase(LogisLogKeys key, LogisContext? context)
        {
            // A null result makes WriteLog report a failed CreateBase call.
            if (context is null)
                return null;
            
            // The key's enum name becomes the log key, and the context's sequence becomes the
            // log's sequence.
            return new LogisLogBase(context.Sequence, key.ToString(), LogId, LogName, context);
        }

        public LogisApplyResult Apply(LogisLogKeys key, ILogisLogPayload? payload, LogisLogBase? log, LogisContext? context)
        {
           
            // The checks run in order: log, then context, then payload type; the first failure
            // decides the result.
            if (log is null)
                return LogisApplyResult.LogNull;
            
            if (context is null)
                return  LogisApplyResult.ContextNull;
            
            // A null payload is let through, so handlers must accept null.
            if (payload is not null && payload is not TPayload)
                return LogisApplyResult.PayloadTypeMismatch;
            
            // For a null payload, as gives null, and that null reaches the handler.
            TPayload typedPayload = payload as TPayload;
            
            if (_handlers.TryGetValue(key, out var handler))
            {
                handler(typedPayload, log, context);
                return LogisApplyResult.Applied;
            }

            // An unregistered key still counts as Applied, even though the default does nothing.
            ApplyDefault(typedPayload, log, context);
            return LogisApplyResult.Applied;
        }

        protected void Register(
            LogisLogKeys key,
            Action<TPayload, LogisLogBase, LogisContext> handler)
        {
            // The indexer overwrites, so a repeated key keeps the last handler.
            _handlers[key] = handler;
        }

        /// <summary>
        /// Empty by default; override to handle keys that have no registered handler.
        /// </summary>
        protected virtual void ApplyDefault(TPayload? payload, LogisLogBase log, LogisContext context)
        {
           
        }

        /// <summary>
        /// Each call writes every listed field, so an argument left out clears that field to null
        /// rather than keeping its old value.
        /// </summary>
        protected void SetLogisLogData(
            ref LogisLogBase log,
            
            long? number2 = null,
            long? number3 = null,
            long? number4 = null,
            long? number5 = null,
           
            string? string2 = null,
            string? string3 = null,
            string? string4 = null,
            string? string5 = null,
            string? string6 = null,
            string? string7 = null,
            
            long? roomId = null,
            string? roomName = null,
            string? roomType = null,
            string? roomEnter = null,
            string? roomInformation = null,
            
            string? gameCode = null,
            string? gameServer = null,
            string? gameAccountId = null,
            string? gameCharacterId = null,
            long? chattingUserId = null,
            
            string? targetString1 = null,
            string? targetString2 = null
        )
        {
            // A null log is skipped silently.
            if (log is null)
                return;

            log.DataMessage.Number2 = number2;
            log.DataMessage.Number3 = number3;
            log.DataMessage.Number4 = number4;
            log.DataMessage.Number5 = number5;
           
            log.DataMessage.String2 = string2;
            log.DataMessage.String3 = string3;
            log.DataMessage.String4 = string4;
            log.DataMessage.String5 = string5;
            log.DataMessage.String6 = string6;
            log.DataMessage.String7 = string7;
            
            log.EntityMessage.RoomId = roomId;
            log.EntityMessage.RoomName = roomName;
            log.EntityMessage.RoomType = roomType;
            log.EntityMessage.RoomEnter = roomEnter;
            log.EntityMessage.RoomInformation = roomInformation;
            
            log.TargetMessage.GameCode = gameCode;
            log.TargetMessage.GameServer = gameServer;
            log.TargetMessage.GameAccountId = gameAccountId;
            log.TargetMessage.GameCharacterId = gameCharacterId;
            log.TargetMessage.ChattingUserId = chattingUserId;
            
            log.TargetMessage.String1 = targetString1;
            log.TargetMessage.String2 = targetString2;
        }
        
        /// <summary>
        /// NaN and infinities yield null; finite values use the invariant culture, so 1.5 becomes
        /// "1.5" whatever the thread culture is.
        /// </summary>
        protected string? ToLogisString(double? data)
        {
            if (data is null || double.IsNaN(data.Value) || double.IsInfinity(data.Value))
                return null;
            return data.Value.ToString(CultureInfo.InvariantCulture);
        }

        protected string? ToLogisString(ulong? data)
        {
            if (data is null)
                return null;
            return data.Value.ToString(CultureInfo.InvariantCulture);
            
        }
        
        protected string? ToLogisString(int? data)
        {
            if (data is null)
                return null;
            return data.Value.ToString(CultureInfo.InvariantCulture);
            
        }
    }
}
