/*
 * Looks up a mapping definition by log key and returns false when none is found.
 */
using Formula.Services.Log.Models.Logis;

namespace Formula.Infrastructure.Logis.Mappings
{
    public interface ILogisMappingRegistry
    {
        bool TryGet(
            LogisLogKeys key,
            out ILogisMappingDefinition definition
        );
    }
}
