using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.Subviews
{
    /// <summary>
    /// Interaction logic for CopyVesselSalesInvoiceWithAuxiliaryDialogView.xaml
    /// </summary>
    public partial class CopyVesselSalesInvoiceWithAuxiliaryDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        ///  Initializes a new instance of the CopyVesselSalesInvoiceWithAuxiliaryDialogView class.
        /// </summary>
        public CopyVesselSalesInvoiceWithAuxiliaryDialogView()
        {
            // Must run before any named element such as CheckBoxAuxiliary is accessed, since those
            // fields are null until InitializeComponent assigns them.
            this.InitializeComponent();
        }

        #endregion
    }
}
