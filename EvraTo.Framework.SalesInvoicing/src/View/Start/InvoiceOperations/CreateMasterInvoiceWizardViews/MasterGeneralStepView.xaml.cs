/*
 * Code-behind for a wizard step: it loads its XAML and, when the lines grid unloads while its view
 * model is not clean, marks the Unloaded event handled.
 */
using System.Windows;
using System.Windows.Controls;


namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.CreateMasterInvoiceWizardViews
{
    /// <summary>
    /// Interaction logic for MasterGeneralStepView.xaml
    /// </summary>
    public partial class MasterGeneralStepView : UserControl
    {
        public MasterGeneralStepView()
        {
            InitializeComponent();
        }

        private void GridViewInvoiceLines_Unloaded(object sender, RoutedEventArgs e)
        {
            // The exact type comparison means a subclass of VGridView is ignored.
            if (sender != null && typeof(EvraTo.Framework.Resource.Controls.VGridView) == sender.GetType())
            {
                var grid = sender as EvraTo.Framework.Resource.Controls.VGridView;
                if (grid != null)
                {
                    var viewModel = grid.DataContext as EvraTo.Framework.Common.ViewModel.BaseViewModel;
                    if (viewModel != null && !viewModel.IsClean)
                    {
                        // Marking it handled stops the Unloaded event from reaching later handlers
                        // that skip handled events.
                        e.Handled = true;
                    }
                }
            }
        }
    }
}
