using System;
using System.Collections.Generic;
using LORVIVIO.Editor;
using LORVIVIO.Editor.View;
using LORVIVIO.Metadata.Model.Definitions.Members;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    /// <summary>
    /// Represents a view model wrapper for a mat33V tunable.
    /// </summary>
    public class Mat33VTunableViewModel : TunableViewModelBase<Mat33VTunable>
    {
        #region Constructor
        /// <summary>
        /// Initialises a new instance of the <see cref="Mat33VTunableViewModel"/> class.
        /// </summary>
        /// <param name="tunable">
        /// The tunable instance this view models.
        /// </param>
        /// <param name="parent">
        /// The parent item that the view model represents.
        /// </param>
        public Mat33VTunableViewModel(Mat33VTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// Gets the xX step size.
        /// </summary>
        public float StepXX
        {
            // The member's Step array is read in row-major order, xX through zZ as index 0 to 8,
            // so it must hold at least nine entries.
            get { return this.Model.Mat33VMember.Step[0]; }
        }

        /// <summary>
        /// Gets the xY step size.
        /// </summary>
        public float StepXY
        {
            get { return this.Model.Mat33VMember.Step[1]; }
        }

        /// <summary>
        /// Gets the xZ step size.
        /// </summary>
        public float StepXZ
        {
            get { return this.Model.Mat33VMember.Step[2]; }
        }

        /// <summary>
        /// Gets the yX step size.
        /// </summary>
        public float StepYX
        {
            get { return this.Model.Mat33VMember.Step[3]; }
        }

        /// <summary>
        /// Gets the yY step size.
        /// </summary>
        public float StepYY
        {
            get { return this.Model.Mat33VMember.Step[4]; }
        }

        /// <summary>
        /// Gets the yZ step size.
        /// </summary>
        public float StepYZ
        {
            get { return this.Model.Mat33VMember.Step[5]; }
        }

        /// <summary>
        /// Gets the zX step size.
        /// </summary>
        public float StepZX
        {
            get { return this.Model.Mat33VMember.Step[6]; }
        }

        /// <summary>
        /// Gets the zY step size.
        /// </summary>
        public float StepZY
        {
            get { return this.Model.Mat33VMember.Step[7]; }
        }

        /// <summary>
        /// Gets the zZ step size.
        /// </summary>
        public float StepZZ
        {
            get { return this.Model.Mat33VMember.Step[8]; }
        }

        /// <summary>
        /// Gets or sets the xX value.
        /// </summary>
        public float XX
        {
            get { return this.Model.XX; }
            set { this.Model.XX = value; }
        }

        /// <summary>
        /// Gets or sets the xY value.
        /// </summary>
        public float XY
        {
            get { return this.Model.XY; }
            set { this.Model.XY = value; }
        }

        /// <summary>
        /// Gets or sets the xZ value.
        /// </summary>
        public float XZ
        {
            get { return this.Model.XZ; }
            set { this.Model.XZ = value; }
        }

        /// <summary>
        /// Gets or sets the yX value.
        /// </summary>
        public float YX
        {
            get { return this.Model.YX; }
            set { this.Model.YX = value; }
        }

        /// <summary>
        /// Gets or sets the yY value.
        /// </summary>
        public float YY
        {
            get { return this.Model.YY; }
            set { this.Model.YY = value; }
        }

        /// <summary>
        /// Gets or sets the yZ value.
        /// </summary>
        public float YZ
        {
            get { return this.Model.YZ; }
            set { this.Model.YZ = value; }
        }

        /// <summary>
        /// Gets or sets the zX value.
        /// </summary>
        public float ZX
        {
            get { return this.Model.ZX; }
            set { this.Model.ZX = value; }
        }

        /// <summary>
        /// Gets or sets the zY value.
        /// </summary>
        public float ZY
        {
            get { return this.Model.ZY; }
            set { this.Model.ZY = value; }
        }

        /// <summary>
        /// Gets or sets the zZ value.
        /// </summary>
        public float ZZ
        {
            get { return this.Model.ZZ; }
            set { this.Model.ZZ = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Determines if the specified property should be validated.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property to check.
        /// </param>
        /// <returns>
        /// True if the property should be validated; otherwise, false.
        /// </returns>
        protected override bool ShouldRunValidation(string propertyName)
        {
            // Component edits are always validated, whatever the base class decides for other
            // properties. The set is rebuilt on every call.
            HashSet<string> alwaysValidate = new HashSet<string>()
            {
                "XX",
                "XY",
                "XZ",
                "YX",
                "YY",
                "YZ",
                "ZX",
                "ZY",
                "ZZ"
            };

            if (alwaysValidate.Contains(propertyName))
            {
                return true;
            }

            return base.ShouldRunValidation(propertyName);
        }
        #endregion Methods
    } // LORVIVIO.Metadata.ViewModel.Tunables.Mat33VTunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
