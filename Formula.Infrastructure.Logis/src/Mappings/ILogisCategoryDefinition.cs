/*
 * Describes how one log category builds and fills a record: CreateBase makes a record for a key,
 * and Apply writes a payload into a record and reports the outcome.
 */
using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Services.Log.Models.Logis;

namespace Formula.Infrastructure.Logis.Mappings
{
    public interface ILogisCategoryDefinition
    {
        LogisDefinitionCategory Category { get; }
        
        int LogId { get; }
        
        string LogName { get; }
        
        LogisLogBase CreateBase(
            LogisLogKeys key,
            LogisContext context
        );
        
        LogisApplyResult Apply(
            LogisLogKeys key,
            ILogisLogPayload payload,
            LogisLogBase log,
            LogisContext context
        );
    }
}
