// Stand-in for the general framework (LORVIVIO.Editor.Controls): search box with match options.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace LORVIVIO.Editor.Controls
{
    /// <summary>
    /// A search box with regular-expression, match-case and match-word options (template in Themes/Generic.xaml).
    /// </summary>
    [TemplatePart(Name = "PART_ClearButton", Type = typeof(ButtonBase))]
    public class RsSearchControl : Control
    {
        #region Fields
        /// <summary>
        /// Identifies the <see cref="SearchText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SearchTextProperty =
            DependencyProperty.Register(
                "SearchText",
                typeof(String),
                typeof(RsSearchControl),
                new FrameworkPropertyMetadata(String.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSearchChanged));

        /// <summary>
        /// Identifies the <see cref="HasError"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HasErrorProperty =
            DependencyProperty.Register("HasError", typeof(Boolean), typeof(RsSearchControl), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="RegularExpressionsChecked"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RegularExpressionsCheckedProperty =
            DependencyProperty.Register("RegularExpressionsChecked", typeof(Boolean), typeof(RsSearchControl), new FrameworkPropertyMetadata(false, OnSearchChanged));

        /// <summary>
        /// Identifies the <see cref="MatchCaseChecked"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MatchCaseCheckedProperty =
            DependencyProperty.Register("MatchCaseChecked", typeof(Boolean), typeof(RsSearchControl), new FrameworkPropertyMetadata(false, OnSearchChanged));

        /// <summary>
        /// Identifies the <see cref="MatchWordChecked"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MatchWordCheckedProperty =
            DependencyProperty.Register("MatchWordChecked", typeof(Boolean), typeof(RsSearchControl), new FrameworkPropertyMetadata(false, OnSearchChanged));

        /// <summary>
        /// Identifies the <see cref="SearchStarted"/> routed event.
        /// </summary>
        public static readonly RoutedEvent SearchStartedEvent =
            EventManager.RegisterRoutedEvent("SearchStarted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RsSearchControl));

        /// <summary>
        /// Identifies the <see cref="SearchStopped"/> routed event.
        /// </summary>
        public static readonly RoutedEvent SearchStoppedEvent =
            EventManager.RegisterRoutedEvent("SearchStopped", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RsSearchControl));

        /// <summary>
        /// The clear button of the current template.
        /// </summary>
        private ButtonBase _clearButton;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises static members of the <see cref="RsSearchControl"/> class.
        /// </summary>
        static RsSearchControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(RsSearchControl),
                new FrameworkPropertyMetadata(typeof(RsSearchControl)));
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the search text or an option changes while there is search text.
        /// </summary>
        public event RoutedEventHandler SearchStarted
        {
            add { AddHandler(SearchStartedEvent, value); }
            remove { RemoveHandler(SearchStartedEvent, value); }
        }

        /// <summary>
        /// Occurs when the search text is cleared.
        /// </summary>
        public event RoutedEventHandler SearchStopped
        {
            add { AddHandler(SearchStoppedEvent, value); }
            remove { RemoveHandler(SearchStoppedEvent, value); }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the text searched for.
        /// </summary>
        public String SearchText
        {
            get { return (String)GetValue(SearchTextProperty); }
            set { SetValue(SearchTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the search text is in error (shown in red).
        /// </summary>
        public Boolean HasError
        {
            get { return (Boolean)GetValue(HasErrorProperty); }
            set { SetValue(HasErrorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the search text is a regular expression.
        /// </summary>
        public Boolean RegularExpressionsChecked
        {
            get { return (Boolean)GetValue(RegularExpressionsCheckedProperty); }
            set { SetValue(RegularExpressionsCheckedProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the search matches case.
        /// </summary>
        public Boolean MatchCaseChecked
        {
            get { return (Boolean)GetValue(MatchCaseCheckedProperty); }
            set { SetValue(MatchCaseCheckedProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the search matches whole words.
        /// </summary>
        public Boolean MatchWordChecked
        {
            get { return (Boolean)GetValue(MatchWordCheckedProperty); }
            set { SetValue(MatchWordCheckedProperty, value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Hooks the clear button of the template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (_clearButton != null)
            {
                _clearButton.Click -= this.OnClearClicked;
            }

            _clearButton = this.GetTemplateChild("PART_ClearButton") as ButtonBase;
            if (_clearButton != null)
            {
                _clearButton.Click += this.OnClearClicked;
            }
        }

        /// <summary>
        /// Raises the start or stop event after the text or an option changed.
        /// </summary>
        private static void OnSearchChanged(DependencyObject s, DependencyPropertyChangedEventArgs e)
        {
            RsSearchControl control = (RsSearchControl)s;
            if (String.IsNullOrEmpty(control.SearchText))
            {
                if (e.Property == SearchTextProperty)
                {
                    control.RaiseEvent(new RoutedEventArgs(SearchStoppedEvent, control));
                }

                return;
            }

            control.RaiseEvent(new RoutedEventArgs(SearchStartedEvent, control));
        }

        /// <summary>
        /// Clears the search text.
        /// </summary>
        private void OnClearClicked(Object sender, RoutedEventArgs e)
        {
            this.SearchText = String.Empty;
        }
        #endregion
    } // RsSearchControl
} // LORVIVIO.Editor.Controls
