/*
 * Collects the property handlers of one setting type, keyed by property name, for
 * AppSettingMappingBuilder.Add. Build returns the builder's own dictionary instance rather than a
 * copy, so the mapping receives exactly what was collected.
 */
using Formula.Core;
using Formula.Core.Extensions;
using ZalvoMex.Models;
using ZalvoMex.Services;
using System.Collections.Generic;
using System.Linq.Expressions;
using Formula.Core.Handlers;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Infrastructure
{
    public class SettingPropertyHandlerBuilder<TSource>
       where TSource : SettingObject
    {
        /// <summary>
        /// Handlers for TSource, keyed by property name.
        /// </summary>
        private readonly IDictionary<string, IPropertyHandler> _propertyHandlers = null;

        public SettingPropertyHandlerBuilder()
        {
            _propertyHandlers = new Dictionary<string, IPropertyHandler>();
        }

        public IDictionary<string, IPropertyHandler> Build() => _propertyHandlers;
    }
}
