/*
 * Code-behind for the findings tab's grids. It passes the grid width to the view model and manages
 * selection and row details. Sorting collapses row details and clears the selection. A later
 * selection change sets details back to show for the selected row, so details never stay open on a
 * row that sorting has moved.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Findings
{
    /// <summary>
    /// Interaction logic for FindingsTabView.xaml
    /// </summary>
    public partial class FindingsTabView: UserControl
    {
        public FindingsTabView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Handle for row details visibility on filtering
        /// </summary>
        private void GridViewInspections_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Any failure, such as a DataContext that is not yet a FindingsTabViewModel, is
            // swallowed so that a resize never throws.
            try
            {
                RadGridView grid = sender as RadGridView;
                FindingsTabViewModel mainViewModel = this.DataContext as FindingsTabViewModel;
                // The sub-grid width is 99.75% of the grid width, so a grid 800 px wide gives 798.
                mainViewModel.SubGridWidth = grid.ActualWidth * 0.9975;
            }
            catch (Exception)
            {
            }
        }
        private void GridViewFindings_MouseDown(object sender, MouseButtonEventArgs e)
        {
            RadGridView grid = sender as RadGridView;
            // Only a single click clears an existing selection; a double click has ClickCount 2
            // and leaves the selection alone.
            if (e.ClickCount == 1 && grid != null && grid.SelectedItem != null)
            {
                grid.SelectedItem = null;
            }
        }
        private void GridViewFindings_Sorting(object sender, GridViewSortingEventArgs eventArgs)
        {
            VGridView grid = sender as VGridView;
            if (grid != null)
            {
                // Only grids that define a row details template have details to collapse.
                if (grid.RowDetailsTemplate != null)
                {
                    grid.RowDetailsVisibilityMode = GridViewRowDetailsVisibilityMode.Collapsed;
                }
                if (grid.SelectedItem != null)
                {
                    grid.SelectedItem = null;
                }
            }
        }
        private void GridViewFindings_SelectionChanged(object sender, SelectionChangeEventArgs eventArgs)
        {
            VGridView grid = sender as VGridView;
            if (grid != null && grid.RowDetailsTemplate != null)
            {
                // Undoes the Collapsed mode set while sorting, so details show again for the newly
                // selected row.
                grid.RowDetailsVisibilityMode = GridViewRowDetailsVisibilityMode.VisibleWhenSelected;
            }
        }
    }
}
