namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.Subviews
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VesselIssueInvoiceSummaryDialogView
    /// </summary>
    public partial class VesselIssueInvoiceSummaryDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VesselIssueInvoiceSummaryDialogView" /> class.
        /// </summary>
        public VesselIssueInvoiceSummaryDialogView()
        {
            // Loads the XAML for the summary dialog; code that reads named controls or resources
            // must follow this call, since they are unset beforehand.
            this.InitializeComponent();           
        }
    }
}
