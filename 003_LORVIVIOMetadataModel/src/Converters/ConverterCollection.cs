using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using LORVIVIO.Editor;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Represents a collection of converter objects that convert strings into specific
    /// data types.
    /// </summary>
    public class ConverterCollection
    {
        #region Fields
        /// <summary>
        /// A dictionary representing the available converters held within this collection.
        /// </summary>
        private Dictionary<Type, Object> _internalConverters;

        /// <summary>
        /// One table is shared by all numeric converters and exposed through Constants. The Boolean
        /// and Guid converters do not use it.
        /// </summary>
        private NumericalConstants _constants;
        #endregion //Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ConverterCollection"/> class.
        /// </summary>
        public ConverterCollection()
        {
            // NumericalConstants receives this collection before _internalConverters is assigned.
            // While its constructor runs, GetConverter would hit a null dictionary.
            _constants = new NumericalConstants(this);
            // Keys are exact types, so nullable or enum types are not found.
            _internalConverters = new Dictionary<Type, Object>()
            {
                { typeof(SByte), new StringToInt8Converter(_constants) },
                { typeof(Int16), new StringToInt16Converter(_constants) },
                { typeof(Int32), new StringToInt32Converter(_constants) },
                { typeof(Int64), new StringToInt64Converter(_constants) },
                { typeof(Byte), new StringToUnsignedInt8Converter(_constants) },
                { typeof(UInt16), new StringToUnsignedInt16Converter(_constants) },
                { typeof(UInt32), new StringToUnsignedInt32Converter(_constants) },
                { typeof(UInt64), new StringToUnsignedInt64Converter(_constants) },
                { typeof(Single), new StringToFloatConverter(_constants) },
                { typeof(Double), new StringToDoubleConverter(_constants) },
                { typeof(Boolean), new StringToBoolConverter() },
                { typeof(Guid), new StringToGuidConverter() }
            };
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConverterCollection"/> class.
        /// </summary>
        public ConverterCollection(NumericalConstants constants)
        {
            // The given table is stored as it is and shared with the numeric converters. This
            // collection does not create it.
            _constants = constants;
            _internalConverters = new Dictionary<Type, Object>()
            {
                { typeof(SByte), new StringToInt8Converter(constants) },
                { typeof(Int16), new StringToInt16Converter(constants) },
                { typeof(Int32), new StringToInt32Converter(constants) },
                { typeof(Int64), new StringToInt64Converter(constants) },
                { typeof(Byte), new StringToUnsignedInt8Converter(constants) },
                { typeof(UInt16), new StringToUnsignedInt16Converter(constants) },
                { typeof(UInt32), new StringToUnsignedInt32Converter(constants) },
                { typeof(UInt64), new StringToUnsignedInt64Converter(constants) },
                { typeof(Single), new StringToFloatConverter(constants) },
                { typeof(Double), new StringToDoubleConverter(constants) },
                { typeof(Boolean), new StringToBoolConverter() },
                { typeof(Guid), new StringToGuidConverter() }
            };
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the numerical constant table that is used by the integer and floating-point
        /// converters to parse the value.
        /// </summary>
        public NumericalConstants Constants
        {
            get { return _constants; }
        }
        #endregion //Properties

        #region Methods
        /// <summary>
        /// Gets the converter that handles the conversion from string to the specified type.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the converter to return.
        /// </typeparam>
        /// <returns>
        /// The converter that handles the conversion from string to the specified type.
        /// </returns>
        public IConverter<T> GetConverter<T>()
        {
            object internalConverter;
            // TryGetValue leaves internalConverter null when the type is absent, so the cast below
            // handles both cases.
            _internalConverters.TryGetValue(typeof(T), out internalConverter);
            IConverter<T> converter = internalConverter as IConverter<T>;
            // An unregistered type and an entry that is not an IConverter<T> both end here.
            if (converter == null)
            {
                throw new KeyNotFoundException();
            }
            return converter;
        }
        #endregion //Methods
    } // LORVIVIO.Metadata.Model.Converters.ConverterCollection {Class}
} // LORVIVIO.Metadata.Model.Converters {Namespace}
