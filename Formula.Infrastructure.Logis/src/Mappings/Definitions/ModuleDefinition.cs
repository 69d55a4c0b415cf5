/*
 * Maps the three Module-category log keys to handlers that copy ModulePayload fields into
 * positional log slots through the inherited SetLogisLogData, after the constructor registers each
 * pair under LogisDefinitionCategory.Module. A null payload leaves every slot passed as null, and
 * no handler reads the context.
 */
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;
using Formula.Core.Extensions;
using Formula.Infrastructure.Logis.Models.Bases;

namespace Formula.Infrastructure.Logis.Mappings.Definitions
{
    public class ModuleDefinition
        : LogisCategoryDefinitionBase<ModulePayload>
    {
        public ModuleDefinition()
            : base(LogisDefinitionCategory.Module)
        {
            Register(LogisLogKeys.PurpleBoxExecuteFailed, PurpleBoxExecuteFailed);
            Register(LogisLogKeys.RunModuleStarted, RunModuleStarted);
            Register(LogisLogKeys.UpdateModuleStopped, UpdateModuleStopped);
        }

        private void PurpleBoxExecuteFailed(ModulePayload payload, LogisLogBase log, LogisContext context)
        {
            var purpleBoxParameter = payload?.PurpleBoxParameter;

            SetLogisLogData(ref log,
                null, null, null, null,
                null, null, purpleBoxParameter);
        }

        private void RunModuleStarted(ModulePayload payload, LogisLogBase log, LogisContext context)
        {
            var gameId = payload?.GameId;
            // IsForce has no null check after the payload, so it is always converted through ToInt
            // and ToLong whenever a payload exists. It goes into position one, and
            // ModuleExecuteOption goes into position five.
            var isForce = payload?.IsForce.ToInt().ToLong();
            var moduleExecuteOption = payload?.ModuleExecuteOption;

            // GameId goes into position twelve, the same slot UpdateModuleStopped uses, so the
            // unused positions before it have to be passed as explicit nulls.
            SetLogisLogData(ref log,
                isForce, null, null, null,
                moduleExecuteOption, null, null, null, null, null, 
                null, gameId);
        }

        private void UpdateModuleStopped(ModulePayload payload, LogisLogBase log, LogisContext context)
        {
            var gameId = payload?.GameId;

            SetLogisLogData(ref log,
                null, null, null, null,
                null, null, null, null, null, null,
                null, gameId);
        }
        
    }
}
