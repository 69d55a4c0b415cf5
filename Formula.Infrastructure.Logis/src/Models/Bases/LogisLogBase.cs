/*
 * Builds one log entry's messages from a context. The actor message takes the identity fields, and
 * the data message takes the internet-cafe flag and the application version. Entity and target
 * messages start empty for definitions to fill. A null context is replaced with an empty one,
 * leaving those values null, 0 or false.
 */
using System;
using Formula.Core.Extensions;
using Formula.Infrastructure.Logis.Core.Models;
using Formula.Infrastructure.Logis.Mappings;
using Formula.Infrastructure.Logis.Models.Bases;

namespace Formula.Infrastructure.Logis.Models.Bases
{
    public class LogisLogBase : BaseLogModel
    {
        public LogisLogBase(int sequence, string logKey, int logId, string logName, LogisContext? context)
            : base(sequence, logId, logName)
        {
            if (logKey is null) throw new ArgumentNullException(nameof(logKey));
            if (logName is null) throw new ArgumentNullException(nameof(logName));
            
            // Null context is replaced here, so the property reads below cannot fail.
            context ??= new LogisContext();
            
            // Context values go into the base model's actor slots, for example SessionId into
            // GameServer and CompanyCode into ChattingUserId.
            ActorMessage = new ActorMessage(logKey, context.IsBeta)
            {
                DeviceId = context.MachineId,
                GameCode = context.ServiceNetwork,
                GameServer = context.SessionId,
                GameAccountId = context.LauncherId,
                GameCharacterId = context.PcName,
                ChattingUserId = context.CompanyCode,
                ChattingRole = context.ServiceRegion,
                String1 = context.CountryCode,
                String2 = context.UserId
            };
            EntityMessage = new BaseEntityMessage();
            
            // Number1 and String1 are set only here; SetLogisLogData never touches them, so they
            // survive every handler.
            DataMessage = new DataMessage(Convert.ToInt64(context.IsInternetCafe.ToInt()), context.ApplicationVersion);
            TargetMessage = new BaseTargetMessage();
        }

    }
}
