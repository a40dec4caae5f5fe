namespace EvraTo.Framework.PlannedMaintenance.View.Start.VesselEPermit
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for <see cref="PrintVesselEPermitDialogView" /> XAML.
    /// </summary>
    public partial class PrintVesselEPermitDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrintVesselEPermitDialogView" /> class.
        /// </summary>
        public PrintVesselEPermitDialogView()
        {
            // Loading the XAML here creates the ChromiumWebBrowser and BusyIndicator fields. Any
            // code that touches them must run after this call.
            this.InitializeComponent();
        }
    }
}
