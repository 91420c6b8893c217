// Stand-in for the general framework (LORVIVIO.Editor.Controls.Converters): typed value converter.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace LORVIVIO.Editor.Controls.Converters
{
    /// <summary>
    /// A typed adapter for <see cref="IValueConverter"/>.
    /// </summary>
    public abstract class ValueConverter<TSource, TTarget> : IValueConverter
    {
        #region Methods
        /// <summary>
        /// Converts a source value into the target type.
        /// </summary>
        protected abstract TTarget Convert(TSource value, Object param, CultureInfo culture);

        /// <summary>
        /// Converts a target value back into the source type; not supported unless overridden.
        /// </summary>
        protected virtual TSource ConvertBack(TTarget value, Object param, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Converts a value when it is of the source type; anything else is left unset.
        /// </summary>
        Object IValueConverter.Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            if (!(value is TSource))
            {
                return DependencyProperty.UnsetValue;
            }

            return this.Convert((TSource)value, parameter, culture);
        }

        /// <summary>
        /// Converts a value back when it is of the target type; anything else is left unset.
        /// </summary>
        Object IValueConverter.ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            if (!(value is TTarget))
            {
                return DependencyProperty.UnsetValue;
            }

            return this.ConvertBack((TTarget)value, parameter, culture);
        }
        #endregion
    } // ValueConverter{TSource, TTarget}
} // LORVIVIO.Editor.Controls.Converters
