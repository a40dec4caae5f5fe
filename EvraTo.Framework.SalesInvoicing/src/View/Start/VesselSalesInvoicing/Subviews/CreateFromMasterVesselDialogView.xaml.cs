/*
 * Code-behind for a WPF user control with no logic of its own beyond loading its XAML.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.Subviews
{
    /// <summary>
    /// Interaction logic for CreateFromMasterVesselDialogView.xaml
    /// </summary>
    public partial class CreateFromMasterVesselDialogView : UserControl
    {
        #region Constructor

        public CreateFromMasterVesselDialogView()
        {
            // Loads the XAML markup into this control; any code added later must follow this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
