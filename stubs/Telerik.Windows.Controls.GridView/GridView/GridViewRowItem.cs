// Stand-in for Telerik UI for WPF's GridViewRowItem: a line of cells laid out in the grid's columns.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRowItem : ContentControl
    {
        private readonly List<GridViewCellBase> _cells = new List<GridViewCellBase>();

        public IList<GridViewCellBase> Cells
        {
            get { return _cells; }
        }

        public GridViewDataControl DataControl { get; internal set; }

        /// <summary>
        /// Lays the cells out in a grid whose columns share their widths with every other line of the grid.
        /// </summary>
        internal void Layout(IList<GridViewColumn> columns, System.Func<GridViewColumn, GridViewCellBase> createCell)
        {
            foreach (GridViewCellBase old in _cells)
            {
                old.Content = null;
            }

            _cells.Clear();
            var grid = new Grid();
            bool verticalLines = DataControl != null && (DataControl.GridLinesVisibility == GridLinesVisibility.Vertical || DataControl.GridLinesVisibility == GridLinesVisibility.Both);
            for (int i = 0; i < columns.Count; i++)
            {
                GridViewColumn column = columns[i];
                // Only absolute column widths are kept. Star and auto widths both become Auto
                // here, whereas Telerik's RadGridView sizes star columns to share the width that
                // is left over.
                var definition = new ColumnDefinition
                {
                    Width = column.Width.ToGridLength().IsAbsolute ? column.Width.ToGridLength() : GridLength.Auto,
                    MinWidth = column.MinWidth,
                    MaxWidth = column.MaxWidth,
                    SharedSizeGroup = "Column" + (DataControl == null ? i : DataControl.Columns.IndexOf(column))
                };
                grid.ColumnDefinitions.Add(definition);
                GridViewCellBase cell = createCell(column);
                _cells.Add(cell);
                var border = new Border
                {
                    Child = cell,
                    BorderBrush = Brushes.LightGray,
                    BorderThickness = new Thickness(0, 0, verticalLines ? 1 : 0, 0)
                };
                Grid.SetColumn(border, i);
                grid.Children.Add(border);
            }

            bool horizontalLines = DataControl == null || DataControl.GridLinesVisibility == GridLinesVisibility.Horizontal || DataControl.GridLinesVisibility == GridLinesVisibility.Both;
            var line = new Border
            {
                Child = grid,
                BorderBrush = Brushes.LightGray,
                BorderThickness = new Thickness(0, 0, 0, horizontalLines ? 1 : 0)
            };
            line.SetBinding(Border.BackgroundProperty, new Binding(nameof(Background)) { Source = this });
            Content = line;
        }
    }
}
