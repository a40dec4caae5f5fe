/*
 * WPF user control whose code-behind only loads its XAML layout; it adds no logic.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.VesselBatchProcessing
{
    /// <summary>
    /// Interaction logic for VesselBatchProcessingDialogView.xaml
    /// </summary>
    public partial class VesselBatchProcessingDialogView : UserControl
    {
        public VesselBatchProcessingDialogView()
        {
            // Creates the elements from the markup; without it the control would render empty.
            this.InitializeComponent();
        }
    }
}
