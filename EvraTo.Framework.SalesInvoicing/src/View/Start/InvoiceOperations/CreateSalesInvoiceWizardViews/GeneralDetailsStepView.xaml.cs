/*
 * Code-behind for a wizard step view whose only logic marks the invoice-lines grid's Unloaded
 * event as handled while the grid's view model reports it is not clean.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.CreateSalesInvoiceWizardViews
{
    public partial class GeneralDetailsStepView : UserControl
    {
        public GeneralDetailsStepView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Event Raised when Grid view Invoice Lines is unloaded
        /// </summary>
        private void GridViewInvoiceLines_Unloaded(object sender, RoutedEventArgs e)
        {
            if (null != sender)
            {
                // Exact type comparison, so a subclass of VGridView does not match here.
                if (typeof(VGridView) == sender.GetType())
                {
                    VGridView gridView = (sender as VGridView);
                    if (gridView != null)
                    {
                        BaseViewModel viewModel = gridView.DataContext as BaseViewModel;
                        // A null DataContext, or one that is not a BaseViewModel, leaves the event
                        // unhandled.
                        if (viewModel != null && !viewModel.IsClean)
                        {
                            // Later handlers that do not request handled events are skipped.
                            e.Handled = true;
                        }
                    }
                }
            }
        }

    }
}
