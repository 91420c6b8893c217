/*
 * Exposes matrix tunables as bindable per-component float properties. The 3x4 base has rows X, Y
 * and Z, each with X, Y, Z and W columns, and the 4x4 base derives from it and adds the W row.
 * Every getter and setter forwards straight to the model with no caching, so the view model holds
 * no copy of the values and any change handling is whatever the model setter does. Four concrete
 * classes bind each base to one tunable and member pair.
 */
using System;
using LORVIVIO.Metadata.Model.Definitions.Members;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    /// <summary>
    /// Base for 3x4 and 4x4 matrix view models; each component reads and writes the model directly.
    /// </summary>
    public abstract class Matrix34TunableViewModelBase<TTunable, TMember> : TunableViewModelBase<TTunable>
        where TTunable : Matrix34TunableBase<TMember>
        where TMember : FloatVectorMemberBase
    {
        #region Constructor(s)
        /// <summary>
        /// Protected, so only subclasses can be created; the tunable and parent go unchanged to the
        /// shared tunable view model base.
        /// </summary>
        protected Matrix34TunableViewModelBase(TTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Names are row letter then column letter, so XY is row X, column Y; these twelve
        /// properties cover three rows of four.
        /// </summary>
        public Single XX { get { return Model.XX; } set { Model.XX = value; } }
        public Single XY { get { return Model.XY; } set { Model.XY = value; } }
        public Single XZ { get { return Model.XZ; } set { Model.XZ = value; } }
        public Single XW { get { return Model.XW; } set { Model.XW = value; } }
        public Single YX { get { return Model.YX; } set { Model.YX = value; } }
        public Single YY { get { return Model.YY; } set { Model.YY = value; } }
        public Single YZ { get { return Model.YZ; } set { Model.YZ = value; } }
        public Single YW { get { return Model.YW; } set { Model.YW = value; } }
        public Single ZX { get { return Model.ZX; } set { Model.ZX = value; } }
        public Single ZY { get { return Model.ZY; } set { Model.ZY = value; } }
        public Single ZZ { get { return Model.ZZ; } set { Model.ZZ = value; } }
        public Single ZW { get { return Model.ZW; } set { Model.ZW = value; } }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.Matrix34TunableViewModelBase {Class}

    /// <summary>
    /// Adds the W row.
    /// </summary>
    public abstract class Matrix44TunableViewModelBase<TTunable, TMember> : Matrix34TunableViewModelBase<TTunable, TMember>
        where TTunable : Matrix44TunableBase<TMember>
        where TMember : FloatVectorMemberBase
    {
        #region Constructor(s)
        /// <summary>
        /// TTunable is constrained to Matrix44TunableBase and passed down to the 3x4 base, so that
        /// type must also satisfy the Matrix34TunableBase constraint there.
        /// </summary>
        protected Matrix44TunableViewModelBase(TTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Completes the fourth row, giving the 4x4 classes sixteen components, twelve of them
        /// inherited.
        /// </summary>
        public Single WX { get { return Model.WX; } set { Model.WX = value; } }
        public Single WY { get { return Model.WY; } set { Model.WY = value; } }
        public Single WZ { get { return Model.WZ; } set { Model.WZ = value; } }
        public Single WW { get { return Model.WW; } set { Model.WW = value; } }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.Matrix44TunableViewModelBase {Class}

    /// <summary>
    /// The Mat34V and Matrix34 classes expose the same twelve properties and differ only in the
    /// tunable and member types they accept.
    /// </summary>
    public class Mat34VTunableViewModel : Matrix34TunableViewModelBase<Mat34VTunable, Mat34VMember>
    {
        public Mat34VTunableViewModel(Mat34VTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Mat34VTunableViewModel {Class}

    public class Matrix34TunableViewModel : Matrix34TunableViewModelBase<Matrix34Tunable, Matrix34Member>
    {
        public Matrix34TunableViewModel(Matrix34Tunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Matrix34TunableViewModel {Class}

    /// <summary>
    /// The same holds for the 4x4 pair, which get their first three rows through the inherited 3x4
    /// properties.
    /// </summary>
    public class Mat44VTunableViewModel : Matrix44TunableViewModelBase<Mat44VTunable, Mat44VMember>
    {
        public Mat44VTunableViewModel(Mat44VTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Mat44VTunableViewModel {Class}

    public class Matrix44TunableViewModel : Matrix44TunableViewModelBase<Matrix44Tunable, Matrix44Member>
    {
        public Matrix44TunableViewModel(Matrix44Tunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Matrix44TunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
