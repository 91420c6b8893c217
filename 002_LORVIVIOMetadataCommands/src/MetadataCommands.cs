/*
 * Exposes the metadata editor's routed commands as static properties, each created lazily from
 * string resources the first time it is read and then cached. A property passes its Id value, and
 * optionally an icon, to EnsureCommandExists, which uses the enum's numeric value as a slot in an
 * array sized to the enum. On an empty slot, CreateCommand looks up the name, gestures, category
 * and description under the enum member's name and builds the command. The array and the resource
 * manager are static field initialisers, so both exist before any property runs.
 */
using LORVIVIO.Editor;
using LORVIVIO.Editor.SharedCommands;
using System;
using System.Windows.Input;

namespace LORVIVIO.Metadata.Commands
{
    public sealed class MetadataCommands
    {
        #region Constructor(s)
        /// <summary>
        /// The private constructor prevents instances; the type holds only static members.
        /// </summary>
        private MetadataCommands()
        {
        }
        #endregion

        #region Properties
        public static SolvitraRoutedCommand AddNewMetadataItem
        {
            get
            {
                return EnsureCommandExists(Id.AddNewMetadataItem);
            }
        }

        public static SolvitraRoutedCommand ChangePointerType
        {
            get
            {
                return EnsureCommandExists(Id.ChangePointerType);
            }
        }

        public static SolvitraRoutedCommand CopyTunableName
        {
            get
            {
                // The icon is applied only when the command is first created, because later reads
                // return the cached instance.
                return EnsureCommandExists(Id.CopyTunableName, CommonIcons.Copy);
            }
        }

        public static SolvitraRoutedCommand CopyTunableType
        {
            get
            {
                return EnsureCommandExists(Id.CopyTunableType, CommonIcons.Copy);
            }
        }

        public static SolvitraRoutedCommand InsertNewMetadataItemAbove
        {
            get
            {
                return EnsureCommandExists(Id.InsertNewMetadataItemAbove);
            }
        }

        public static SolvitraRoutedCommand InsertNewMetadataItemBelow
        {
            get
            {
                return EnsureCommandExists(Id.InsertNewMetadataItemBelow);
            }
        }

        public static SolvitraRoutedCommand MoveMetadataItemDown
        {
            get
            {
                return EnsureCommandExists(Id.MoveMetadataItemDown, CommonIcons.ArrowDown);
            }
        }

        public static SolvitraRoutedCommand MoveMetadataItemUp
        {
            get
            {
                return EnsureCommandExists(Id.MoveMetadataItemUp, CommonIcons.ArrowUp);
            }
        }

        public static SolvitraRoutedCommand ResetToDefault
        {
            get
            {
                return EnsureCommandExists(Id.ResetToDefault);
            }
        }

        public static SolvitraRoutedCommand ResourceFile
        {
            get
            {
                return EnsureCommandExists(Id.ResourceFile);
            }
        }

        public static SolvitraRoutedCommand SaveAndResourceFile
        {
            get
            {
                return EnsureCommandExists(Id.SaveAndResourceFile);
            }
        }

        public static SolvitraRoutedCommand ValidateProjectDefinitions
        {
            get
            {
                return EnsureCommandExists(Id.ValidateProjectDefinitions);
            }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Every lookup key is the Id member's name, for example "MoveMetadataItemUp", so renaming
        /// an enum member requires matching resource entries.
        /// </summary>
        private static SolvitraRoutedCommand CreateCommand(string id, System.Windows.Media.Imaging.BitmapSource icon)
        {
            string name = _resourceManager.GetName(id);
            InputGestureCollection gestures = _resourceManager.GetGestures(id);
            string category = _resourceManager.GetCategory(id);
            string description = _resourceManager.GetDescription(id);
            return new SolvitraRoutedCommand(name, typeof(MetadataCommands), gestures, category, description, icon);
        }

        private static SolvitraRoutedCommand EnsureCommandExists(Id id)
        {
            return EnsureCommandExists(id, null);
        }

        private static SolvitraRoutedCommand EnsureCommandExists(Id id, System.Windows.Media.Imaging.BitmapSource icon)
        {
            // The enum's byte value is the array slot; for example, Id.MoveMetadataItemDown is 6,
            // so its command is stored at _internalCommands[6].
            int index = (byte)id;
            // A value outside the array returns null instead of throwing an exception.
            if (index < 0 || index >= _internalCommands.Length)
            {
                return null;
            }

            SolvitraRoutedCommand command = _internalCommands[index];
            if (command == null)
            {
                // Double-checked creation: the slot is read again under the lock, so two threads
                // reading the same property for the first time create only one command.
                lock (_internalCommands)
                {
                    command = _internalCommands[index];
                    if (command == null)
                    {
                        command = CreateCommand(id.ToString(), icon);
                        _internalCommands[index] = command;
                    }
                }
            }

            return command;
        }

        /// <summary>
        /// Sizes the array to the number of Id members, currently twelve, so adding an enum member
        /// adds a slot automatically.
        /// </summary>
        private static SolvitraRoutedCommand[] InitialiseInternalStorage()
        {
            Array values = Enum.GetValues(typeof(Id));
            return new SolvitraRoutedCommand[values.Length];
        }

        private static CommandResourceManager InitialiseResourceManager()
        {
            Type type = typeof(MetadataCommands);
            // Resource names are built from the namespace, here
            // "LORVIVIO.Metadata.Commands.Resources.CommandStringTable", so moving this class to
            // another namespace breaks the lookup.
            string name = (type.Namespace + ".Resources.CommandStringTable");
            return new CommandResourceManager(name, type.Assembly);
        }
        #endregion // Methods

        #region Fields
        /// <summary>
        /// As a static initialiser, this array is populated when the class is first touched, and
        /// every slot stays null until its property is read.
        /// </summary>
        private static SolvitraRoutedCommand[] _internalCommands = InitialiseInternalStorage();

        /// <summary>
        /// Holds the resource manager object that is used to obtain command specific info e.g. the
        /// current name, tool tip text, icon, etc.
        /// </summary>
        private static CommandResourceManager _resourceManager = InitialiseResourceManager();

        private static object _syncRoot = new object();
        #endregion  // Fields

        #region Id Enum
        /// <summary>
        /// Holds the unique identifiers for the Metadata commands.
        /// </summary>
        private enum Id : byte
        {
            /// <summary>
            /// Member order fixes each command's slot index; the enum's underlying type is byte, so
            /// at most 256 commands fit.
            /// </summary>
            AddNewMetadataItem,
            CopyTunableName,
            CopyTunableType,
            InsertNewMetadataItemAbove,
            InsertNewMetadataItemBelow,
            MoveMetadataItemUp,
            MoveMetadataItemDown,
            ChangePointerType,
            ResetToDefault,
            ResourceFile,
            SaveAndResourceFile,
            ValidateProjectDefinitions
        }
        #endregion // Id Enum
    } // LORVIVIO.Metadata.Commands.MetadataCommands {Class}
} // LORVIVIO.Metadata.Commands {Namespace}
