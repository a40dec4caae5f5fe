using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.CreateMasterInvAuto
{
    /// <summary>
    /// Interaction Logic For MasterInvAutoMainView
    /// </summary>
    public partial class MasterInvAutoMainView : UserControl
    {
        /// <summary>
        /// Initialize a new instance of <see cref="MasterInvAutoMainView"/>
        /// </summary>
        public MasterInvAutoMainView()
        {
            // Builds the named fields from the XAML; ButtonSave and ButtonCancel both dock right,
            // so their order in the markup sets their order on screen.
            this.InitializeComponent();
        }
    }
}
