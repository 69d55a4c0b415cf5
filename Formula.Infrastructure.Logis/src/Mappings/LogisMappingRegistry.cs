/*
 * Builds a fixed map from each LogisLogKeys value to a per-key definition, using the category
 * named in each key's metadata. Construction fails at once if a key has no metadata, its category
 * has no definition, or two definitions share a category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Formula.Services.Log.Models.Logis;

namespace Formula.Infrastructure.Logis.Mappings;

public sealed class LogisMappingRegistry
    : ILogisMappingRegistry
{
    private readonly IReadOnlyDictionary<LogisLogKeys, ILogisMappingDefinition> _map;

    public LogisMappingRegistry(IEnumerable<ILogisCategoryDefinition> definitions)
    {
        if (definitions is null) throw new ArgumentNullException(nameof(definitions));
        
        // ToDictionary throws on a duplicate category, so each category may have one definition
        // only.
        var definitionMap = definitions
            .ToDictionary(x => x.Category);

        var temp = new Dictionary<LogisLogKeys, ILogisMappingDefinition>();

        foreach (LogisLogKeys key in Enum.GetValues(typeof(LogisLogKeys)).Cast<LogisLogKeys>())
        {
            // The default value is skipped, so TryGet returns false for it and WriteLog reports
            // it.
            if (key == default)
                continue;

            // Throws when the key has no LogisKeyMetaAttribute.
            var meta = LogisKeyMetaResolver.GetRequiredMeta(key); 
            if (!definitionMap.TryGetValue(meta.Category, out var handler))
            {
                throw new InvalidOperationException(
                    $"{meta.Category} 카테고리가 {nameof(definitionMap)}에 등록 되어있지 않습니다. (key: {key})");
            }
            
            // Every key of one category shares the same definition instance through its own
            // wrapper.
            temp[key] = new KeyedMappingDefinition(key, handler);
        }

        // The map is never changed after construction.
        _map = temp;
    }

    public bool TryGet(LogisLogKeys key, out ILogisMappingDefinition? definition)
    {
        // Returns false and a null definition for keys not in the map.
        return _map.TryGetValue(key, out definition);
    }
}
