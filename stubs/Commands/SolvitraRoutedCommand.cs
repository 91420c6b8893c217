// Stand-in for the general framework (LORVIVIO.Editor): a routed command carrying its display data.
using System;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// A routed UI command that carries its display name, gestures, description and icon for menus and toolbars.
    /// </summary>
    public class SolvitraRoutedCommand : RoutedUICommand
    {
        #region Private Fields
        /// <summary>
        /// The private field used for the <see cref="Description"/> property.
        /// </summary>
        private readonly String _description;

        /// <summary>
        /// The private field used for the <see cref="Icon"/> property.
        /// </summary>
        private readonly BitmapSource _icon;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="SolvitraRoutedCommand"/> class.
        /// </summary>
        public SolvitraRoutedCommand(String name, Type ownerType, InputGestureCollection gestures, String category, String description, BitmapSource icon)
            : base(name, name, ownerType, gestures)
        {
            _description = description;
            _icon = icon;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the description of the command.
        /// </summary>
        public String Description
        {
            get { return _description; }
        }

        /// <summary>
        /// Gets the icon of the command; null when it has none.
        /// </summary>
        public BitmapSource Icon
        {
            get { return _icon; }
        }
        #endregion
    } // SolvitraRoutedCommand
} // LORVIVIO.Editor
