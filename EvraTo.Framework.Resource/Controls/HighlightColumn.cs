/*
 * Grid data column that builds its own cell template when it is initialized without one: a
 * TextBlock showing the column's member, with a background that comes from
 * HighlightBrushConverter. The converter gets the cell's raw value, this column's HighlightText
 * and its HighlightBrush. Cells whose text contains the search text, ignoring case, get the brush;
 * all other cells get no background.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A grid text column that marks the cells holding <see cref="HighlightText"/> (a search text)
    /// with <see cref="HighlightBrush"/>.
    /// </summary>
    public class HighlightColumn : GridViewDataColumn
    {
        public static readonly DependencyProperty HighlightTextProperty = DependencyProperty.Register(
            "HighlightText",
            typeof(string),
            typeof(HighlightColumn),
            new PropertyMetadata(null));

        /// <summary>
        /// Yellow unless it is set.
        /// </summary>
        public static readonly DependencyProperty HighlightBrushProperty = DependencyProperty.Register(
            "HighlightBrush",
            typeof(Brush),
            typeof(HighlightColumn),
            new PropertyMetadata(Brushes.Yellow));

        public HighlightColumn()
        {
            Initialized += OnInitialized;
        }

        /// <summary>
        /// The text whose cells are marked.
        /// </summary>
        public string HighlightText
        {
            get { return (string)GetValue(HighlightTextProperty); }
            set { SetValue(HighlightTextProperty, value); }
        }

        /// <summary>
        /// Background of the marked cells.
        /// </summary>
        public Brush HighlightBrush
        {
            get { return (Brush)GetValue(HighlightBrushProperty); }
            set { SetValue(HighlightBrushProperty, value); }
        }

        private void OnInitialized(object sender, EventArgs e)
        {
            // A template already set in XAML, or a column that has no member binding, is left as
            // it is.
            if (CellTemplate != null || DataMemberBinding == null)
            {
                return;
            }

            var textBlockFactory = new FrameworkElementFactory(typeof(TextBlock));
            // Bindings inside the template resolve against each row's item, so the column's member
            // path is reused here; DataFormatString changes only the shown text, while the
            // converter matches against the raw value's ToString text.
            textBlockFactory.SetBinding(TextBlock.TextProperty, new Binding(DataMemberBinding.Path?.Path ?? string.Empty) { StringFormat = DataFormatString });
            var background = new MultiBinding { Converter = new HighlightBrushConverter() };
            background.Bindings.Add(new Binding(DataMemberBinding.Path?.Path ?? string.Empty));
            // Source = this ties these two values to the column, so changing HighlightText or
            // HighlightBrush re-evaluates every cell.
            background.Bindings.Add(new Binding(nameof(HighlightText)) { Source = this });
            background.Bindings.Add(new Binding(nameof(HighlightBrush)) { Source = this });
            textBlockFactory.SetBinding(TextBlock.BackgroundProperty, background);
            var template = new DataTemplate { VisualTree = textBlockFactory };
            // Sealing makes the finished template unchangeable before it is handed to the grid.
            template.Seal();
            CellTemplate = template;
        }
    }
}
