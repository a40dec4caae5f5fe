namespace EvraTo.Framework.PlannedMaintenance.View.Start.VesselEPermit
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for <see cref="VesselEPermitStartView" /> XAML.
    /// </summary>
    public partial class VesselEPermitStartView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VesselEPermitStartView" /> class.
        /// </summary>
        public VesselEPermitStartView()
        {
            // Creates the ribbon, filter panel, statistics buttons and permit grid named in the
            // XAML. Every x:Name field is null before this call.
            this.InitializeComponent();
        }
    }
}
