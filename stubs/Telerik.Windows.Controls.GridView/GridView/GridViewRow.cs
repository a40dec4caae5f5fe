// Stand-in for Telerik UI for WPF's GridViewRow: the line of cells showing one item; clicking selects it.
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRow : GridViewRowItem
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(nameof(IsSelected), typeof(bool), typeof(GridViewRow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsSelectedChanged));

        private static readonly Brush SelectedBrush = new SolidColorBrush(Color.FromRgb(0xCC, 0xE4, 0xF7));

        private bool _updatingFromGrid;

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public object Item { get; private set; }

        /// <summary>
        /// The grid the row belongs to.
        /// </summary>
        public GridViewDataControl GridViewDataControl
        {
            get { return DataControl; }
        }

        internal void Prepare(GridViewDataControl grid, object item)
        {
            DataControl = grid;
            Item = item;
            DataContext = item;
            Build();
            SetSelectedFromGrid(grid.SelectedItems.Contains(item));
        }

        internal void Build()
        {
            Layout(DataControl.ShownColumns().ToList(), column =>
            {
                var cell = new GridViewCell();
                cell.Prepare(this, column);
                return cell;
            });
        }

        internal void SetSelectedFromGrid(bool isSelected)
        {
            _updatingFromGrid = true;
            IsSelected = isSelected;
            _updatingFromGrid = false;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            DataControl?.OnRowClicked(this, Keyboard.Modifiers);
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var row = (GridViewRow)d;
            if ((bool)e.NewValue)
            {
                // Selection is shown by setting the row's own Background to one fixed brush. In
                // Telerik, the theme's row template draws the selected state and leaves Background
                // alone.
                row.Background = SelectedBrush;
            }
            else
            {
                row.ClearValue(BackgroundProperty);
            }

            if (!row._updatingFromGrid)
            {
                row.DataControl?.OnRowSelectionToggled(row, (bool)e.NewValue);
            }
        }
    }
}
