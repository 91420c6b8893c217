using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using LORVIVIO.Base;
using LORVIVIO.Editor;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Represents the abstract base class for a <see cref="IConverter{T}"/> implementation.
    /// </summary>
    public abstract class ConverterBase<T> : IConverter<T>
    {
        #region IConverter<T> Implementation
        /// <summary>
        /// Converts the specified string value to a single instance value of the current type.
        /// </summary>
        /// <param name="value">
        /// A string containing the value to convert.
        /// </param>
        /// <param name="fallback">
        /// The instance of T that will be returned if the conversion operation is not a success.
        /// </param>
        /// <param name="methods">
        /// Some methods that can be used within the calulcation.
        /// </param>
        /// <returns>
        /// The conversion result value.
        /// </returns>
        public T Convert(string value, T fallback, Methods methods)
        {
            // The success flag is dropped, so a caller cannot tell a converted value from the
            // fallback.
            TryResult<T> result = this.Try(value, fallback, methods);
            return result.Value;
        }

        /// <summary>
        /// Converts the specified string value to an array of the current type that has the
        /// specified number of items.
        /// </summary>
        /// <param name="value">
        /// A string containing the values to convert.
        /// </param>
        /// <param name="count">
        /// An integer representing the number of values within the created array.
        /// </param>
        /// <param name="fallback">
        /// The instance of T that will be used in the array if the conversion operation is not a
        /// success.
        /// </param>
        /// <param name="methods">
        /// Some methods that can be used within the calulcation.
        /// </param>
        /// <returns>
        /// The conversion result value.
        /// </returns>
        public T[] Convert(string value, int count, T fallback, Methods methods)
        {
            // The success flag is dropped, so a caller cannot tell converted items from fallback
            // items.
            TryResult<T[]> result = this.Try(value, count, fallback, methods);
            return result.Value;
        }

        /// <summary>
        /// Tries to convert the specified string value to a single instance value of the current
        /// type.
        /// </summary>
        /// <param name="value">
        /// A string containing the value to convert.
        /// </param>
        /// <param name="fallback">
        /// The instance of T that will be returned if the conversion operation is not a success.
        /// </param>
        /// <param name="methods">
        /// Some methods that can be used within the calulcation.
        /// </param>
        /// <returns>
        /// The result of the conversion to use.
        /// </returns>
        public TryResult<T> TryConvert(string value, T fallback, Methods methods)
        {
            return this.Try(value, fallback, methods);
        }

        /// <summary>
        /// Converts the specified string value to an array of the current type that has the
        /// specified number of items.
        /// </summary>
        /// <param name="value">
        /// A string containing the values to convert.
        /// </param>
        /// <param name="count">
        /// An integer representing the number of values within the created array.
        /// </param>
        /// <param name="fallback">
        /// The instance of T that will be used in the array if the conversion operation is not a
        /// success.
        /// </param>
        /// <param name="methods">
        /// Some methods that can be used within the calculation.
        /// </param>
        /// <returns>
        /// The conversion result value.
        /// </returns>
        public TryResult<T[]> TryConvert(string value, int count, T fallback, Methods methods)
        {
            return this.Try(value, count, fallback, methods);
        }
        #endregion // IConverter<T> Implementation

        #region Methods
        /// <summary>
        /// Converts the specified string value to a single instance value of the current type.
        /// </summary>
        /// <param name="value">
        /// A string containing the value to convert.
        /// </param>
        /// <param name="fallback">
        /// The instance of T that will be returned if the conversion operation is not a success.
        /// </param>
        /// <param name="methods">
        /// Some methods that can be used within the calulcation.
        /// </param>
        /// <returns>
        /// The conversion result value.
        /// </returns>
        protected abstract TryResult<T> Try(string value, T fallback, Methods methods);

        /// <summary>
        /// Returns an array of strings created by splitting the specified value when a ',' is
        /// detected.
        /// </summary>
        /// <param name="value">
        /// A string that should be split up if commas are detected.
        /// </param>
        /// <returns>
        /// An array of strings.
        /// </returns>
        private String[] SafeSplit(String value)
        {
            // A null value gives zero items, so the count check below succeeds only when count is
            // zero, giving an empty array.
            if (value == null)
            {
                return new String[0];
            }
            else
            {
                // Items are not trimmed, so whitespace around a comma reaches the single-value Try
                // unchanged. An empty string splits into one empty item.
                return value.Split(new char[] { ',' });
            }
        }

        /// <summary>
        /// Converts the specified string value to an array of the current type that has the
        /// specified number of items.
        /// </summary>
        /// <param name="val">
        /// A string containing the values to convert.
        /// </param>
        /// <param name="count">
        /// An integer representing the number of values within the created array.
        /// </param>
        /// <param name="fallback">
        /// The instance of T that will be used in the array if the conversion operation is not a
        /// success.
        /// </param>
        /// <param name="methods">
        /// Some methods that can be used within the calulcation.
        /// </param>
        /// <returns>
        /// The conversion result value.
        /// </returns>
        private TryResult<T[]> Try(String val, int count, T fallback, Methods methods)
        {
            String[] splitUp = SafeSplit(val);
            // Accepts exactly count items, or a single item that fills every slot. Example with
            // count 3: "1,2,3" gives [1,2,3], "7" gives [7,7,7], and "1,2" gives three fallbacks
            // with success false.
            bool success = ((splitUp.Length == count) || (splitUp.Length == 1));

            // A negative count makes this array creation throw OverflowException.
            T[] values = new T[count];
            if (success)
            {
                // A count of 1 with one item also takes this branch.
                if (splitUp.Length == 1)
                {
                    TryResult<T> result = this.Try(splitUp[0], fallback, methods);
                    if (result.Success)
                    {
                        for (int i = 0; i < values.Length; i++)
                        {
                            values[i] = result.Value;
                        }
                    }
                    // On failure the slots are left at default here and are filled with the
                    // fallback below.
                    success = result.Success;
                }
                else
                {
                    for (int i = 0; i < count; i++)
                    {
                        // Conversion stops at the first item that fails.
                        if (success && splitUp.Length > i)
                        {
                            TryResult<T> result = this.Try(splitUp[i], fallback, methods);
                            if (result.Success)
                            {
                                values[i] = result.Value;
                                continue;
                            }
                        }
                        success = false;
                        break;
                    }
                }
            }

            // On any failure every slot gets the fallback, including items already converted, so
            // the caller never receives a mix.
            if (!success)
            {
                for (int i = 0; i < count; i++)
                {
                    values[i] = fallback;
                }
            }
            return new TryResult<T[]>(values, success);
        }
        #endregion // Methods
    } // LORVIVIO.Metadata.Model.Converters.ConverterBase{T} {Class}
} // LORVIVIO.Metadata.Model.Converters {Namespace}
