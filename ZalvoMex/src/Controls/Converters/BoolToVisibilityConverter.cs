/*
 * Converts a bool for ReactiveUI bindings. True shows the element, and false gives the visibility
 * chosen at construction. Any other value is logged and refused.
 */
using System;
using System.Windows;
using ReactiveUI;
using Splat;

namespace ZalvoMex.Controls.Converters
{
    public partial class BoolToVisibilityConverter : IEnableLogger, IBindingTypeConverter
    {
        private readonly Visibility _hideVisibility;

        public BoolToVisibilityConverter()
            : this(Visibility.Collapsed)
        {
        }

        /// <summary>
        /// False shows as hideVisibility: Collapsed by default, Hidden to keep the element's room.
        /// </summary>
        public BoolToVisibilityConverter(Visibility hideVisibility)
        {
            _hideVisibility = hideVisibility;
        }

        /// <summary>
        /// Scores 100 only for bool to Visibility; every other pair gets 0 and is left to other
        /// converters.
        /// </summary>
        public int GetAffinityForObjects(Type fromType, Type toType) =>
            fromType == typeof(bool) && toType == typeof(Visibility) ? 100 : 0;

        public bool TryConvert(object from, Type toType, object conversionHint, out object result)
        {
            // A null or non-bool value fails the conversion with a null result.
            if (!(from is bool isVisible))
            {
                this.Log().Warn($"Not a bool: {from}");
                result = null;
                return false;
            }

            result = isVisible ? Visibility.Visible : _hideVisibility;
            return true;
        }
    }
}
