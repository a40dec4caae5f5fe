/*
 * WPF user control whose code-behind holds no logic and only loads its XAML layout.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.VesselBatchProcessing
{
    /// <summary>
    /// Interaction logic for VesselEditDateDialogView.xaml
    /// </summary>
    public partial class VesselEditDateDialogView : UserControl
    {
        public VesselEditDateDialogView()
        {
            // Instantiates the markup's elements; it has to run before any of them are accessed.
            this.InitializeComponent();
        }
    }
}
