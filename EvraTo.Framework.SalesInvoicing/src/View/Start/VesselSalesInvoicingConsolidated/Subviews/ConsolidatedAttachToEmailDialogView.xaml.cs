/*
 * Code-behind for a WPF user control with no logic beyond building its XAML-declared content in
 * the constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicingConsolidated.Subviews
{
    /// <summary>
    /// Interaction logic for ConsolidatedAttachToEmailDialogView.xaml
    /// </summary>
    public partial class ConsolidatedAttachToEmailDialogView : UserControl
    {
        public ConsolidatedAttachToEmailDialogView()
        {
            InitializeComponent();
        }
    }
}
