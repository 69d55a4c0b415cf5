/*
 * Makes the inherited PositiveToVisibilityConverter usable as a ReactiveUI binding converter for
 * int, long and double sources.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using PurpleStyles.Converters;
using ReactiveUI;
using Splat;

namespace ZalvoMex.Controls.Converters
{
    [ValueConversion(typeof(Visibility), typeof(bool))]
    public sealed partial class PositiveNumberToVisibilityConverter : PositiveToVisibilityConverter, IEnableLogger, IBindingTypeConverter
    {
        /// <summary>
        /// A single shared instance, for places that refer to the converter statically.
        /// </summary>
        public static readonly PositiveNumberToVisibilityConverter Default = new PositiveNumberToVisibilityConverter();

        public int GetAffinityForObjects(Type fromType, Type toType) =>
            toType == typeof(Visibility) && (fromType == typeof(int) || fromType == typeof(long) || fromType == typeof(double)) ? 100 : 0;

        /// <summary>
        /// Always reports success. The inherited Convert decides the result, using conversionHint
        /// as its parameter and the current culture.
        /// </summary>
        public bool TryConvert(object from, Type toType, object conversionHint, out object result)
        {
            result = Convert(from, toType, conversionHint, CultureInfo.CurrentCulture);
            return true;
        }
    }
}
