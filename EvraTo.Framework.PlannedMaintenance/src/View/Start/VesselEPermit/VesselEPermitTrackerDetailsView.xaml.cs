namespace EvraTo.Framework.PlannedMaintenance.View.Start.VesselEPermit
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for <see cref="VesselEPermitTrackerDetailsView" /> XAML.
    /// </summary>
    public partial class VesselEPermitTrackerDetailsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VesselEPermitTrackerDetailsView" /> class.
        /// </summary>
        public VesselEPermitTrackerDetailsView()
        {
            // Builds the status tracker group box from the XAML. ItemsControlChangeStatus is null
            // until this call has run.
            this.InitializeComponent();
        }
    }
}
