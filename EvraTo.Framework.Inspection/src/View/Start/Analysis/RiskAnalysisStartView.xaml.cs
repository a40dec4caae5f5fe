/*
 * Keeps the RiskAnalysisStartViewModel's SubGridWidth tied to the risks grid's rendered width: the
 * grid's Loaded and SizeChanged events both pass the grid to one helper that scales its
 * ActualWidth.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Inspection.ViewModel.Start.Analysis;

namespace EvraTo.Framework.Inspection.View.Start.Analysis
{
    public partial class RiskAnalysisStartView : UserControl
    {
        public RiskAnalysisStartView()
        {
            InitializeComponent();
        }

        private void GridViewRisks_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Runs on each resize, so later width changes also reach the view model.
            ResizeGrid(sender);
        }

        /// <summary>
        /// Grid load event. Resize sub gridview element.
        /// </summary>
        private void GridViewRisks_Loaded(object sender, RoutedEventArgs e)
        {
            ResizeGrid(sender);
        }

        /// <summary>
        /// This function will resize the sub gridview element.
        /// Gridwidth - 1.3%.
        /// </summary>
        private void ResizeGrid(object sender)
        {
            try
            {
                var subGridView = sender as Telerik.Windows.Controls.RadGridView;
                var viewModel = DataContext as RiskAnalysisStartViewModel;
                // An ActualWidth of 1000 gives 987; if either cast yields null, the exception is
                // swallowed below and SubGridWidth keeps its previous value.
                viewModel.SubGridWidth = subGridView.ActualWidth * 0.987;
            }
            catch (Exception)
            {
            }
        }
    }
}
