/*
 * Mapping for one log key, where CreateBase builds a record from the context and Apply fills a
 * record from a payload and reports the result.
 */
using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Services.Log.Models.Logis;

namespace Formula.Infrastructure.Logis.Mappings
{
    public interface ILogisMappingDefinition
    {
        LogisLogKeys Key { get; }

        int LogId { get; }
        
        string LogName { get; }

        LogisLogBase CreateBase(
            LogisContext context
        );

        LogisApplyResult Apply(
            ILogisLogPayload payload,
            LogisLogBase log,
            LogisContext context
        );
    }
}
