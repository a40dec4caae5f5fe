/*
 * Code-behind for a WPF user control; the constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.VesselBatchProcessing
{
    /// <summary>
    /// Interaction logic for VesselBatchProcessingSummaryDialogView.xaml
    /// </summary>
    public partial class VesselBatchProcessingSummaryDialogView : UserControl
    {
        public VesselBatchProcessingSummaryDialogView()
        {
            // Connects the generated partial class to its markup, creating every element it
            // declares.
            this.InitializeComponent();
        }
    }
}
