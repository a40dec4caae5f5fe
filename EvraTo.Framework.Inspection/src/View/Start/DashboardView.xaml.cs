using System;
using EvraTo.Framework.Inspection.ViewModel.Start;


namespace EvraTo.Framework.Inspection.View.Start
{
    /// <summary>
    /// Interaktionslogik für DashboardView.xaml
    /// </summary>
    public partial class DashboardView
    {
        public DashboardView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Handles the SizeChanged event of the GridViewInspections control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.SizeChangedEventArgs"/> instance containing the event data.</param>
        private void GridViewInspections_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            ResizeGrid(sender);
        }

        /// <summary>
        /// Handles the Loaded event of the GridViewInspections control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void GridViewInspections_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Loaded and SizeChanged share one helper, so the sub-grid width follows the grid
            // through every layout pass.
            ResizeGrid(sender);
        }

        /// <summary>
        /// Resizes the grid.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void ResizeGrid(object sender)
        {
            // Any exception is swallowed and SubGridWidth keeps its previous value. This includes
            // a sender that is not a RadGridView or a DataContext that is not a
            // DashboardViewModel, since either cast then yields null.
            try
            {
                Telerik.Windows.Controls.RadGridView grid = sender as Telerik.Windows.Controls.RadGridView;
                DashboardViewModel dashboardViewModel = this.DataContext as DashboardViewModel;
                // Sub-grids get 98.7% of the grid's rendered width, so a grid 1000 px wide gives
                // 987.
                dashboardViewModel.SubGridWidth = grid.ActualWidth * 0.987;
            }
            catch (Exception)
            {

            }
        }
    }
}
