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
    }
}
