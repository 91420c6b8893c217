/*
 * Gives each single-value tunable kind a view model with one typed Value property. The generic
 * base fixes the value type T together with the tunable and member types. Each concrete class is a
 * one-line binding of one tunable, member and CLR type, so a view binds to Value with the matching
 * numeric or string type. Reads and writes go to the model each time; the view model keeps no
 * value of its own.
 */
using System;
using LORVIVIO.Metadata.Model.Definitions.Members;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    /// <summary>
    /// Base for view models of tunables holding one value; Value passes straight through to the model.
    /// </summary>
    public abstract class ValueTunableViewModel<TTunable, TMember, T> : TunableViewModelBase<TTunable>
        where TTunable : ValueTunableBase<TMember, T>
        where TMember : class, IMember
    {
        #region Constructor(s)
        /// <summary>
        /// Protected, so only the typed subclasses can be created; the parent is handed to the
        /// shared base unchanged.
        /// </summary>
        protected ValueTunableViewModel(TTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// This property adds no validation, clamping or change notification of its own; any of
        /// these can only come from the model's Value setter.
        /// </summary>
        public T Value
        {
            get { return Model.Value; }
            set { Model.Value = value; }
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.ValueTunableViewModel {Class}

    /// <summary>
    /// PtrDiff is held as a signed Int64, so negative values can be represented.
    /// </summary>
    public class PtrDiffTunableViewModel : ValueTunableViewModel<PtrDiffTunable, PtrDiffMember, Int64>
    {
        public PtrDiffTunableViewModel(PtrDiffTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.PtrDiffTunableViewModel {Class}

    /// <summary>
    /// ScalarV holds one Single, the same float type the vector and matrix view models use for each
    /// component.
    /// </summary>
    public class ScalarVTunableViewModel : ValueTunableViewModel<ScalarVTunable, ScalarVMember, Single>
    {
        public ScalarVTunableViewModel(ScalarVTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.ScalarVTunableViewModel {Class}

    /// <summary>
    /// Short and Signed16 both use Int16, range -32768 to 32767; they stay separate classes because
    /// their tunable and member types differ.
    /// </summary>
    public class ShortTunableViewModel : ValueTunableViewModel<ShortTunable, ShortMember, Int16>
    {
        public ShortTunableViewModel(ShortTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.ShortTunableViewModel {Class}

    /// <summary>
    /// Signed8 uses SByte, whose range is -128 to 127.
    /// </summary>
    public class Signed8TunableViewModel : ValueTunableViewModel<Signed8Tunable, Signed8Member, SByte>
    {
        public Signed8TunableViewModel(Signed8Tunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Signed8TunableViewModel {Class}

    public class Signed16TunableViewModel : ValueTunableViewModel<Signed16Tunable, Signed16Member, Int16>
    {
        public Signed16TunableViewModel(Signed16Tunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Signed16TunableViewModel {Class}

    /// <summary>
    /// Signed32 uses Int32, range -2147483648 to 2147483647.
    /// </summary>
    public class Signed32TunableViewModel : ValueTunableViewModel<Signed32Tunable, Signed32Member, Int32>
    {
        public Signed32TunableViewModel(Signed32Tunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Signed32TunableViewModel {Class}

    /// <summary>
    /// Signed64 shares Int64 with PtrDiff.
    /// </summary>
    public class Signed64TunableViewModel : ValueTunableViewModel<Signed64Tunable, Signed64Member, Int64>
    {
        public Signed64TunableViewModel(Signed64Tunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Signed64TunableViewModel {Class}

    /// <summary>
    /// SizeT is held as UInt64, the same CLR type as Unsigned64, so it cannot hold a negative
    /// value.
    /// </summary>
    public class SizeTTunableViewModel : ValueTunableViewModel<SizeTTunable, SizeTMember, UInt64>
    {
        public SizeTTunableViewModel(SizeTTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.SizeTTunableViewModel {Class}

    /// <summary>
    /// The only reference-typed Value here; unlike the numeric classes it can carry null, and how
    /// null is treated is up to StringTunable.
    /// </summary>
    public class StringTunableViewModel : ValueTunableViewModel<StringTunable, StringMember, String>
    {
        public StringTunableViewModel(StringTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.StringTunableViewModel {Class}

    /// <summary>
    /// Unsigned8 uses Byte, range 0 to 255.
    /// </summary>
    public class Unsigned8TunableViewModel : ValueTunableViewModel<Unsigned8Tunable, Unsigned8Member, Byte>
    {
        public Unsigned8TunableViewModel(Unsigned8Tunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Unsigned8TunableViewModel {Class}

    /// <summary>
    /// Unsigned16 uses UInt16, range 0 to 65535.
    /// </summary>
    public class Unsigned16TunableViewModel : ValueTunableViewModel<Unsigned16Tunable, Unsigned16Member, UInt16>
    {
        public Unsigned16TunableViewModel(Unsigned16Tunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Unsigned16TunableViewModel {Class}

    /// <summary>
    /// Unsigned32 uses UInt32, range 0 to 4294967295.
    /// </summary>
    public class Unsigned32TunableViewModel : ValueTunableViewModel<Unsigned32Tunable, Unsigned32Member, UInt32>
    {
        public Unsigned32TunableViewModel(Unsigned32Tunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Unsigned32TunableViewModel {Class}

    /// <summary>
    /// Unsigned64 uses UInt64, range 0 to 18446744073709551615.
    /// </summary>
    public class Unsigned64TunableViewModel : ValueTunableViewModel<Unsigned64Tunable, Unsigned64Member, UInt64>
    {
        public Unsigned64TunableViewModel(Unsigned64Tunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
    } // LORVIVIO.Metadata.ViewModel.Tunables.Unsigned64TunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
