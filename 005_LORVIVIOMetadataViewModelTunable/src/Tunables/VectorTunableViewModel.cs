/*
 * Exposes float vector tunables as bindable component properties through a three-level chain: a
 * 2-component base with X and Y, a 3-component base adding Z, and a 4-component base adding W.
 * Each level narrows the tunable constraint to the matching model base and passes the tunable up
 * the constructor chain, so a 4-component view model gets all four properties by inheritance.
 * Every getter and setter reads or writes the model directly, so nothing is cached here. Six
 * concrete classes pair each size with a V-suffixed and a plain tunable type.
 */
using System;
using LORVIVIO.Metadata.Model.Definitions.Members;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    /// <summary>
    /// Base for two to four component float vector view models; each component reads and writes the model directly.
    /// </summary>
    public abstract class Vector2TunableViewModelBase<TTunable, TMember> : TunableViewModelBase<TTunable>
        where TTunable : Vector2TunableBase<TMember>
        where TMember : FloatVectorMemberBase
    {
        #region Constructor(s)
        /// <summary>
        /// Every derived constructor ends here, handing the tunable and parent on to the shared
        /// tunable view model base.
        /// </summary>
        protected Vector2TunableViewModelBase(TTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// A set raises no change notification in this class itself.
        /// </summary>
        public Single X { get { return Model.X; } set { Model.X = value; } }
        public Single Y { get { return Model.Y; } set { Model.Y = value; } }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.Vector2TunableViewModelBase {Class}

    /// <summary>
    /// Adds the Z component.
    /// </summary>
    public abstract class Vector3TunableViewModelBase<TTunable, TMember> : Vector2TunableViewModelBase<TTunable, TMember>
        where TTunable : Vector3TunableBase<TMember>
        where TMember : FloatVectorMemberBase
    {
        #region Constructor(s)
        /// <summary>
        /// TTunable must derive from Vector3TunableBase here and also satisfy the
        /// Vector2TunableBase constraint of the base class, so the 3-component model type derives
        /// from the 2-component one.
        /// </summary>
        protected Vector3TunableViewModelBase(TTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion

        #region Properties
        public Single Z { get { return Model.Z; } set { Model.Z = value; } }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.Vector3TunableViewModelBase {Class}

    /// <summary>
    /// Adds the W component.
    /// </summary>
    public abstract class Vector4TunableViewModelBase<TTunable, TMember> : Vector3TunableViewModelBase<TTunable, TMember>
        where TTunable : Vector4TunableBase<TMember>
        where TMember : FloatVectorMemberBase
    {
        #region Constructor(s)
        protected Vector4TunableViewModelBase(TTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// With W, a 4-component view model exposes X, Y, Z and W, the first three inherited.
        /// </summary>
        public Single W { get { return Model.W; } set { Model.W = value; } }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.Vector4TunableViewModelBase {Class}

    /// <summary>
    /// Vec2V and Vector2 get the same X and Y properties and differ only in the tunable and member
    /// types they accept; the 3- and 4-component pairs below follow the same pattern.
    /// </summary>
    public class Vec2VTunableViewModel : Vector2TunableViewModelBase<Vec2VTunable, Vec2VMember>
    {
        public Vec2VTunableViewModel(Vec2VTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Vec2VTunableViewModel {Class}

    public class Vector2TunableViewModel : Vector2TunableViewModelBase<Vector2Tunable, Vector2Member>
    {
        public Vector2TunableViewModel(Vector2Tunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Vector2TunableViewModel {Class}

    public class Vec3VTunableViewModel : Vector3TunableViewModelBase<Vec3VTunable, Vec3VMember>
    {
        public Vec3VTunableViewModel(Vec3VTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Vec3VTunableViewModel {Class}

    public class Vector3TunableViewModel : Vector3TunableViewModelBase<Vector3Tunable, Vector3Member>
    {
        public Vector3TunableViewModel(Vector3Tunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Vector3TunableViewModel {Class}

    public class Vec4VTunableViewModel : Vector4TunableViewModelBase<Vec4VTunable, Vec4VMember>
    {
        public Vec4VTunableViewModel(Vec4VTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Vec4VTunableViewModel {Class}

    public class Vector4TunableViewModel : Vector4TunableViewModelBase<Vector4Tunable, Vector4Member>
    {
        public Vector4TunableViewModel(Vector4Tunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Vector4TunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
