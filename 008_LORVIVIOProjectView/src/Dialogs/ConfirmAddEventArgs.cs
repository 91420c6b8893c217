using System;
using System.ComponentModel;
using LORVIVIO.Project.ViewModel.Definitions;

namespace LORVIVIO.Project.View.Dialogs
{
    /// <summary>
    /// The choice a user is confirming in an add window; setting Cancel keeps the window open.
    /// </summary>
    public class ConfirmAddEventArgs : CancelEventArgs
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ConfirmAddEventArgs"/> class.
        /// </summary>
        public ConfirmAddEventArgs(String name, String location, IDefinition definition)
        {
            this.Name = name;
            this.Location = location;
            this.Definition = definition;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the name typed for the new file.
        /// </summary>
        public String Name { get; private set; }

        /// <summary>
        /// Gets the folder typed for the new file.
        /// </summary>
        public String Location { get; private set; }

        /// <summary>
        /// Gets the selected definition.
        /// </summary>
        public IDefinition Definition { get; private set; }
        #endregion
    } // ConfirmAddEventArgs
} // LORVIVIO.Project.View.Dialogs
