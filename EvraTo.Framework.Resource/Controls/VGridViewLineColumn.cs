/*
 * Defines a read-only grid column whose cells show a row number computed from the row's item and
 * the grid's items, not a bound data member.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A grid column numbering the rows: 1 for the first row shown, 2 for the next, and so on.
    /// </summary>
    public class VGridViewLineColumn : GridViewColumn
    {
        public VGridViewLineColumn()
        {
            IsReadOnly = true;
            // Sorting and filtering are turned off, since the cell shows a value derived from the
            // row rather than a member to sort or filter by.
            IsSortable = false;
            IsFilterable = false;
            TextAlignment = TextAlignment.Right;
            CellTemplate = CreateLineNumberTemplate();
        }

        private static DataTemplate CreateLineNumberTemplate()
        {
            var textBlockFactory = new FrameworkElementFactory(typeof(TextBlock));
            textBlockFactory.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Right);
            // The converter gets the row's item first and the grid's Items second, and turns the
            // two into the shown text.
            var binding = new MultiBinding { Converter = new LineNumberConverter() };
            binding.Bindings.Add(new Binding());
            // Ancestor level 1 finds the nearest grid, the one holding this row even when grids
            // are nested.
            binding.Bindings.Add(new Binding("Items") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(GridViewDataControl), 1) });
            textBlockFactory.SetBinding(TextBlock.TextProperty, binding);
            var template = new DataTemplate { VisualTree = textBlockFactory };
            // Sealed so the template can no longer change and can be shared by every cell.
            template.Seal();
            return template;
        }
    }
}
