/*
 * Code-behind for a WPF user control whose constructor only builds the content declared in its
 * XAML, with no further logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.VesselConsolidatedInvoiceDetail
{
    /// <summary>
    /// Interaction logic for VesselConsARInvoiceMainDialogView.xaml
    /// </summary>
    public partial class VesselConsARInvoiceMainDialogView : UserControl
    {
        public VesselConsARInvoiceMainDialogView()
        {
            // Named elements from the XAML are not available before this call.
            InitializeComponent();
        }
    }
}
