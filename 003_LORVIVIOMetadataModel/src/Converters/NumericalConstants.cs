using System;
using System.Collections.Generic;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// The named constants a numeric attribute may use in place of a number.
    /// </summary>
    public class NumericalConstants
    {
        #region Constants
        /// <summary>
        /// The most names followed when a constant's value names another constant.
        /// </summary>
        private const int MaxResolveDepth = 32;
        #endregion

        #region Private Fields
        /// <summary>
        /// The value text by constant name; never changed once published.
        /// </summary>
        private volatile Dictionary<String, String> _values;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="NumericalConstants"/> class.
        /// </summary>
        public NumericalConstants(ConverterCollection converters)
        {
            _values = new Dictionary<String, String>();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Replaces the table; for a name given twice the first value is kept.
        /// </summary>
        public void Reset(IEnumerable<KeyValuePair<String, String>> values)
        {
            Dictionary<String, String> table = new Dictionary<String, String>();
            foreach (KeyValuePair<String, String> pair in values)
            {
                if (pair.Key != null && !table.ContainsKey(pair.Key))
                {
                    table.Add(pair.Key, pair.Value);
                }
            }

            _values = table;
        }

        /// <summary>
        /// Gets the value text a string stands for, following constant names; other text is returned as it is.
        /// </summary>
        public String Resolve(String value)
        {
            Dictionary<String, String> table = _values;
            String text;
            for (int i = 0; value != null && i < MaxResolveDepth && table.TryGetValue(value.Trim(), out text); i++)
            {
                value = text;
            }

            return value;
        }
        #endregion
    } // NumericalConstants
} // LORVIVIO.Metadata.Model.Converters
