using System;
using System.Collections.Generic;
using System.Linq;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.ViewModel;
using LORVIVIO.Metadata.ViewModel.Tunables;

namespace LORVIVIO.Metadata.Commands
{
    /// <summary>
    /// Represents a class that holds all of the information a command might need to use during its
    /// execute and can execute routines.
    /// </summary>
    public class MetadataCommandArgs
    {
        #region Fields
        /// <summary>
        /// Once set by Lock, never cleared; every property setter checks it and throws, so a locked
        /// instance keeps the values it had when locked.
        /// </summary>
        private bool _locked;
        
        /// <summary>
        /// Private field for the <see cref="SelectedTunables"/> property.
        /// </summary>
        private IEnumerable<ITunableViewModel> _selectedTunables;

        /// <summary>
        /// Private field for the <see cref="TunableExpansionDelegate"/> property.
        /// </summary>
        private ExpandTunableDelegate _tunableExpansionDelegate;

        /// <summary>
        /// Private field for the <see cref="TunableCollapseDelegate"/> property.
        /// </summary>
        private CollapseTunableDelegate _tunableCollapseDelegate;

        /// <summary>
        /// Private field for the <see cref="TunableSelectionDelegate"/> property.
        /// </summary>
        private SelectTunableDelegate _tunableSelectionDelegate;

        /// <summary>
        /// Private field for the <see cref="UndoEngine"/> property.
        /// </summary>
        private UndoEngine _undoEngine;
        #endregion

        /// <summary>
        /// Gets or sets the currently selected tunables. If this is <c>null</c> it is interpreted
        /// to be the empty set.
        /// </summary>
        public IEnumerable<ITunableViewModel> SelectedTunables
        {
            get
            {
                // Callers can enumerate without a null check; a null assignment reads back as an
                // empty sequence, so FirstOrDefault yields null and foreach runs zero times.
                return this._selectedTunables ?? Enumerable.Empty<ITunableViewModel>();
            }

            set
            {
                // Setters throw NotSupportedException after Lock, so all values must be assigned
                // before the object is handed to commands.
                if (this._locked)
                {
                    throw new NotSupportedException("Arguments are locked and cannot be edited.");
                }
                this._selectedTunables = value;
            }
        }

        /// <summary>
        /// Gets or sets the delegate used for collapsing tunables in a view.
        /// </summary>
        public CollapseTunableDelegate TunableCollapseDelegate
        {
            get
            {
                return this._tunableCollapseDelegate;
            }

            set
            {
                if (this._locked)
                {
                    throw new NotSupportedException("Arguments are locked and cannot be edited.");
                }
                this._tunableCollapseDelegate = value;
            }
        }

        /// <summary>
        /// Gets or sets the delegate used for expanding tunables in a view.
        /// </summary>
        public ExpandTunableDelegate TunableExpansionDelegate
        {
            get
            {
                return this._tunableExpansionDelegate;
            }

            set
            {
                if (this._locked)
                {
                    throw new NotSupportedException("Arguments are locked and cannot be edited.");
                }
                this._tunableExpansionDelegate = value;
            }
        }

        /// <summary>
        /// Gets or sets the delegate used for the selection of tunables in a view.
        /// </summary>
        public SelectTunableDelegate TunableSelectionDelegate
        {
            get
            {
                return this._tunableSelectionDelegate;
            }

            set
            {
                if (this._locked)
                {
                    throw new NotSupportedException("Arguments are locked and cannot be edited.");
                }
                this._tunableSelectionDelegate = value;
            }
        }

        /// <summary>
        /// Gets or sets the undo engine that is valid for all of the tunables in the
        /// <see cref="SelectedTunables"/> collection.
        /// </summary>
        public UndoEngine UndoEngine
        {
            get
            {
                return this._undoEngine;
            }

            set
            {
                if (this._locked)
                {
                    throw new NotSupportedException("Arguments are locked and cannot be edited.");
                }
                this._undoEngine = value;
            }
        }

        /// <summary>
        /// Prevents editing the properties of this arguments object i.e. makes it read-only.
        /// </summary>
        public void Lock()
        {
            // One-way switch with no matching unlock; build a new instance if different values are
            // needed.
            this._locked = true;
        }
    }
} // LORVIVIO.Metadata.Commands
