using ZalvoMex.Models;
using System;
using System.Collections.Generic;
using Formula.Core.Handlers;

namespace ZalvoMex.Infrastructure
{
    public class AppSettingMapping
    {
        /// <summary>
        /// Setting instance per setting type; the dictionary below holds each type's property
        /// handlers, keyed by property name.
        /// </summary>
        private readonly IDictionary<Type, SettingObject> _appSettingConfig;
        //<SettingType, <PropertyName, Handler>>
        private readonly IDictionary<Type, IDictionary<string, IPropertyHandler>> _settingPropertyHandlers;

        public AppSettingMapping(IDictionary<Type, SettingObject> appSettingConfig, IDictionary<Type, IDictionary<string, IPropertyHandler>> settingPropertyHandlers)
        {
            _appSettingConfig = appSettingConfig;
            _settingPropertyHandlers = settingPropertyHandlers;
        }

        /// <summary>
        /// The setting types that have a default instance.
        /// </summary>
        public IEnumerable<Type> SettingTypes => _appSettingConfig.Keys;

        /// <summary>
        /// The default instance of the setting type; callers copy it rather than change it.
        /// </summary>
        public SettingObject GetDefault(Type settingType) => _appSettingConfig[settingType];
    }
}
