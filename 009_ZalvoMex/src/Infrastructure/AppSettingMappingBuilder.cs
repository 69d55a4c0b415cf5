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
        /// <summary>
        /// Mirrors AppSettingMapping's two maps, which it fills before they are handed over.
        /// </summary>
        private readonly IDictionary<Type, SettingObject> _appSettingConfig;
        //<SettingType, <PropertyName, Handler>>
        private readonly IDictionary<Type, IDictionary<string, IPropertyHandler>> _settingPropertyHandlers;
    }
}
