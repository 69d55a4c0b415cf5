/*
 * Collects, for each setting type, a default instance and a table of property handlers, then wraps
 * both in an AppSettingMapping.
 */
using ZalvoMex.Models;
using System;
using System.Collections.Generic;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using Formula.Core.Handlers;
using System.Linq.Expressions;
using Formula.Core.Extensions;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Infrastructure
{
    public class AppSettingMappingBuilder
    {
        private readonly IDictionary<Type, SettingObject> _appSettingConfig;
        //<SettingType, <PropertyName, Handler>>
        private readonly IDictionary<Type, IDictionary<string, IPropertyHandler>> _settingPropertyHandlers;

        public AppSettingMappingBuilder()
        {
            _appSettingConfig = new Dictionary<Type, SettingObject>();
            _settingPropertyHandlers = new Dictionary<Type, IDictionary<string, IPropertyHandler>>();
        }

        /// <summary>
        /// Maps the setting type to its default instance and to the handlers of its properties (none
        /// yet).
        /// </summary>
        public AppSettingMappingBuilder Add<TSetting>(TSetting defaultValue)
            where TSetting : SettingObject
        {
            // Adding a type again replaces its earlier default and handlers.
            _appSettingConfig[typeof(TSetting)] = defaultValue;
            _settingPropertyHandlers[typeof(TSetting)] = new SettingPropertyHandlerBuilder<TSetting>().Build();
            // Returns the builder so that calls chain, as in Add(a).Add(b).Build().
            return this;
        }

        /// <summary>
        /// The mapping receives these same dictionaries, not copies, so an Add after Build also
        /// changes the built mapping.
        /// </summary>
        public AppSettingMapping Build() => new AppSettingMapping(_appSettingConfig, _settingPropertyHandlers);
    }
}
