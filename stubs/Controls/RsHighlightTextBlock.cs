// Stand-in for the general framework (LORVIVIO.Editor.Controls): text block highlighting regex matches.
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace LORVIVIO.Editor.Controls
{
    /// <summary>
    /// A text block that highlights the matches of the inherited highlight expression in its text.
    /// </summary>
    public class RsHighlightTextBlock : TextBlock
    {
        #region Fields
        /// <summary>
        /// Identifies the inherited HighlightExpression attached property.
        /// </summary>
        public static readonly DependencyProperty HighlightExpressionProperty =
            DependencyProperty.RegisterAttached(
                "HighlightExpression",
                typeof(Regex),
                typeof(RsHighlightTextBlock),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, OnHighlightChanged));

        /// <summary>
        /// True while the inlines are being rebuilt, so the text change that causes is ignored.
        /// </summary>
        private Boolean _updating;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises static members of the <see cref="RsHighlightTextBlock"/> class.
        /// </summary>
        static RsHighlightTextBlock()
        {
            TextProperty.OverrideMetadata(
                typeof(RsHighlightTextBlock),
                new FrameworkPropertyMetadata(String.Empty, OnHighlightChanged));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the highlight expression of the element.
        /// </summary>
        public static Regex GetHighlightExpression(DependencyObject element)
        {
            return (Regex)element.GetValue(HighlightExpressionProperty);
        }

        /// <summary>
        /// Sets the highlight expression of the element and its descendants; null removes the highlight.
        /// </summary>
        public static void SetHighlightExpression(DependencyObject element, Regex expression)
        {
            element.SetValue(HighlightExpressionProperty, expression);
        }

        /// <summary>
        /// Rebuilds the inlines of a highlight block whose text or expression changed.
        /// </summary>
        private static void OnHighlightChanged(DependencyObject s, DependencyPropertyChangedEventArgs e)
        {
            RsHighlightTextBlock block = s as RsHighlightTextBlock;
            if (block != null && !block._updating)
            {
                block.UpdateInlines();
            }
        }

        /// <summary>
        /// Splits the text into plain runs and highlighted runs for the expression's matches.
        /// </summary>
        private void UpdateInlines()
        {
            String text = this.Text ?? String.Empty;
            Regex expression = GetHighlightExpression(this);
            _updating = true;
            try
            {
                this.Inlines.Clear();
                int position = 0;
                if (expression != null)
                {
                    foreach (Match match in expression.Matches(text))
                    {
                        if (match.Length == 0)
                        {
                            continue;
                        }

                        if (match.Index > position)
                        {
                            this.Inlines.Add(new Run(text.Substring(position, match.Index - position)));
                        }

                        Run highlight = new Run(match.Value);
                        highlight.Background = Brushes.Yellow;
                        highlight.FontWeight = FontWeights.Bold;
                        this.Inlines.Add(highlight);
                        position = match.Index + match.Length;
                    }
                }

                if (position < text.Length)
                {
                    this.Inlines.Add(new Run(text.Substring(position)));
                }
            }
            finally
            {
                _updating = false;
            }
        }
        #endregion
    } // RsHighlightTextBlock
} // LORVIVIO.Editor.Controls
