/*
 * Typed form of a mapping definition, where the contravariant payload parameter lets a definition
 * for a base payload type serve derived payloads.
 */
using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Services.Log.Models.Logis;

namespace Formula.Infrastructure.Logis.Mappings
{
    public interface ILogisMappingDefinition<in TPayload> : ILogisMappingDefinition
        where TPayload : class, ILogisLogPayload
    {
        LogisApplyResult Apply(
            TPayload payload,
            LogisLogBase log,
            LogisContext context
        );
    }
}
