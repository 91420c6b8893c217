// Stand-in for the general framework (LORVIVIO.Editor): a routed command carrying its display data.
using System;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// A routed UI command that carries its display name, gestures, category, description and
    /// icon for menus and toolbars.
    /// </summary>
    public class SolvitraRoutedCommand : RoutedUICommand
    {
        #region Private Fields
        /// <summary>
        /// The private field used for the <see cref="Category"/> property.
        /// </summary>
        private readonly String _category;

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
        /// <param name="name">
        /// The display name of the command; also its routed name.
        /// </param>
        /// <param name="ownerType">
        /// The type that declares the command.
        /// </param>
        /// <param name="gestures">
        /// The input gestures of the command.
        /// </param>
        /// <param name="category">
        /// The category the command is listed under.
        /// </param>
        /// <param name="description">
        /// The description of the command, e.g. for tool tips.
        /// </param>
        /// <param name="icon">
        /// The icon of the command; may be null.
        /// </param>
        public SolvitraRoutedCommand(String name, Type ownerType, InputGestureCollection gestures, String category, String description, BitmapSource icon)
            : base(name, name, ownerType, gestures)
        {
            _category = category;
            _description = description;
            _icon = icon;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the category the command is listed under.
        /// </summary>
        public String Category
        {
            get { return _category; }
        }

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
