/*
 * Binds one log key to a category definition, so the registry can hand out one object per key that
 * forwards CreateBase and Apply with that key filled in.
 */
using System;
using Formula.Infrastructure.Logis.Models.Bases;
using Formula.Services.Log.Models.Logis;

namespace Formula.Infrastructure.Logis.Mappings
{
    public class KeyedMappingDefinition : ILogisMappingDefinition
    {
        private readonly ILogisCategoryDefinition _definition;

        public KeyedMappingDefinition(
            LogisLogKeys key,
            ILogisCategoryDefinition definition)
        {
            Key = key;
            _definition = definition ?? throw new ArgumentNullException(nameof(definition));
        }

        public LogisLogKeys Key { get; }

        /// <summary>
        /// The id and name come from the category, so all keys of one category share them.
        /// </summary>
        public int LogId => _definition.LogId;

        public string LogName => _definition.LogName;

        public LogisLogBase CreateBase(LogisContext context)
            => _definition.CreateBase(Key, context);
        
        public LogisApplyResult Apply(ILogisLogPayload? payload, LogisLogBase log, LogisContext context)
            => _definition.Apply(Key, payload, log, context);
    }
}
