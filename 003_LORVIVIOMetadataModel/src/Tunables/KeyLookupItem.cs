using System;
using System.Linq;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// The key of one entry of a <see cref="MapTunable"/>.
    /// </summary>
    public class KeyLookupItem : ModelBase
    {
        #region Constants
        /// <summary>
        /// Validation text for a key that another entry of the map also has: {0}=key.
        /// </summary>
        private const String DuplicateKeyError = "The key '{0}' is used by more than one entry of the map.";
        #endregion

        #region Private Fields
        private readonly ITunable _item;

        private readonly MapTunable _map;

        private String _value;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new key of the specified entry of the specified map.
        /// </summary>
        public KeyLookupItem(MapTunable map, ITunable item, String value)
            : base(map)
        {
            _map = map;
            _item = item;
            _value = value;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the key text.
        /// </summary>
        public String Value
        {
            get { return _value; }
            set { this.SetProperty(ref _value, value, "Value"); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Makes a copy of the key.
        /// </summary>
        public override Object DeepClone()
        {
            return new KeyLookupItem(_map, _item, _value);
        }

        /// <summary>
        /// Reports a key that another entry of the same map also has.
        /// </summary>
        public override ValidationResult Validate(Boolean recursive)
        {
            ValidationResult result = new ValidationResult();
            if (_map.Tunables.Any(t => t != _item && _map[t] == _value))
            {
                result.AddError(String.Format(DuplicateKeyError, _value), null);
            }

            return result;
        }
        #endregion
    } // KeyLookupItem
} // LORVIVIO.Metadata.Model.Tunables
