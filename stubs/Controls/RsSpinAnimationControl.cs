// Stand-in for the general framework (LORVIVIO.Editor.Controls): busy indicator.
using System;
using System.Windows;
using System.Windows.Controls;

namespace LORVIVIO.Editor.Controls
{
    /// <summary>
    /// A small busy indicator that spins while <see cref="IsSpinning"/> is true (its template is in Themes/Generic.xaml).
    /// </summary>
    public class RsSpinAnimationControl : Control
    {
        #region Fields
        /// <summary>
        /// Identifies the <see cref="IsSpinning"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSpinningProperty =
            DependencyProperty.Register(
                "IsSpinning",
                typeof(Boolean),
                typeof(RsSpinAnimationControl),
                new FrameworkPropertyMetadata(false));
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises static members of the <see cref="RsSpinAnimationControl"/> class.
        /// </summary>
        static RsSpinAnimationControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(RsSpinAnimationControl),
                new FrameworkPropertyMetadata(typeof(RsSpinAnimationControl)));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether the indicator is spinning.
        /// </summary>
        public Boolean IsSpinning
        {
            get { return (Boolean)GetValue(IsSpinningProperty); }
            set { SetValue(IsSpinningProperty, value); }
        }
        #endregion
    } // RsSpinAnimationControl
} // LORVIVIO.Editor.Controls
