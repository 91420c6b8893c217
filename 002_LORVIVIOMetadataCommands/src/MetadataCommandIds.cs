/*
 * Supplies a fixed set of context-menu identifiers as Guid properties, each parsed from its
 * literal on first read and cached in a nullable static field. Every getter follows the same
 * double-checked pattern against one shared lock object, so after the first read each property
 * returns the same Guid value without taking the lock.
 */
using System;

namespace LORVIVIO.Metadata.Commands
{
    public static class MetadataCommandIds
    {
        #region Fields
        /// <summary>
        /// A null value in these fields means the Guid has not been created yet; the getters below
        /// fill each field once and never reset it.
        /// </summary>
        private static Guid? _arrayContextMenu;
        private static Guid? _arrayItemContextMenu;
        private static Guid? _mapContextMenu;
        private static Guid? _pointerArrayItemContextMenu;
        private static Guid? _pointerContextMenu;
        private static Guid? _structureItemContextMenu;
        private static Guid? _treeListViewItemContextMenu;
        /// <summary>
        /// One lock object guards all seven fields, so first reads of different properties on
        /// separate threads briefly wait on each other.
        /// </summary>
        private static object _syncRoot = new object();
        #endregion

        public static Guid ArrayContextMenu
        {
            get
            {
                // Fast path: once the field holds a value, the lock is skipped entirely.
                if (_arrayContextMenu == null)
                {
                    lock (_syncRoot)
                    {
                        // Checked again inside the lock because another thread may have filled the
                        // field while this one waited, so the field is assigned only once.
                        if (_arrayContextMenu == null)
                        {
                            _arrayContextMenu = new Guid("5A3C944F-FC65-4DC1-896D-02601DFF874E");
                        }
                    }
                }
                // The cast cannot fail here, as the field is non-null after the block above.
                return (Guid)_arrayContextMenu;
            }
        }

        /// <summary>
        /// Same lazy, locked initialisation as ArrayContextMenu, with its own field and literal.
        /// </summary>
        public static Guid ArrayItemContextMenu
        {
            get
            {
                if (_arrayItemContextMenu == null)
                {
                    lock (_syncRoot)
                    {
                        if (_arrayItemContextMenu == null)
                        {
                            _arrayItemContextMenu = new Guid("D7138C4D-E3F5-4B25-BC54-7F0926C8E240");
                        }
                    }
                }
                return (Guid)_arrayItemContextMenu;
            }
        }

        public static Guid MapContextMenu
        {
            get
            {
                if (_mapContextMenu == null)
                {
                    lock (_syncRoot)
                    {
                        if (_mapContextMenu == null)
                        {
                            _mapContextMenu = new Guid("DC527FC4-A589-4DC4-83B4-1F8DC3F60E36");
                        }
                    }
                }
                return (Guid)_mapContextMenu;
            }
        }

        public static Guid PointerArrayItemContextMenu
        {
            get
            {
                if (_pointerArrayItemContextMenu == null)
                {
                    lock (_syncRoot)
                    {
                        if (_pointerArrayItemContextMenu == null)
                        {
                            _pointerArrayItemContextMenu = new Guid("452AC168-FCC1-435E-90A6-CD0539DAF67E");
                        }
                    }
                }
                return (Guid)_pointerArrayItemContextMenu;
            }
        }

        /// <summary>
        /// Follows the identical pattern; only the backing field and literal differ.
        /// </summary>
        public static Guid PointerContextMenu
        {
            get
            {
                if (_pointerContextMenu == null)
                {
                    lock (_syncRoot)
                    {
                        if (_pointerContextMenu == null)
                        {
                            _pointerContextMenu = new Guid("1C980388-09AE-4BB3-B260-5BE2F64EAA8E");
                        }
                    }
                }
                return (Guid)_pointerContextMenu;
            }
        }

        public static Guid StructureItemContextMenu
        {
            get
            {
                if (_structureItemContextMenu == null)
                {
                    lock (_syncRoot)
                    {
                        if (_structureItemContextMenu == null)
                        {
                            _structureItemContextMenu = new Guid("0CC1761A-137E-4DE8-81BC-F5B9100AF219");
                        }
                    }
                }
                return (Guid)_structureItemContextMenu;
            }
        }

        /// <summary>
        /// Adding another identifier means adding a nullable field, a property with the same two
        /// null checks, and a distinct literal.
        /// </summary>
        public static Guid TreeListViewItemContextMenu
        {
            get
            {
                if (_treeListViewItemContextMenu == null)
                {
                    lock (_syncRoot)
                    {
                        if (_treeListViewItemContextMenu == null)
                        {
                            _treeListViewItemContextMenu = new Guid("5BAECC38-C0DD-4285-8CED-FFA3040DF61F");
                        }
                    }
                }
                return (Guid)_treeListViewItemContextMenu;
            }
        }
    }
}
