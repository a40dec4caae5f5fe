namespace EvraTo.Framework.Vessel.View.Start.DaughterCraft.CraftMovement {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MapUnassignedCraftsDialogView.xaml
    /// </summary>
    public partial class MapUnassignedCraftsDialogView : UserControl {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapUnassignedCraftsDialogView"/> class.
        /// </summary>
        public MapUnassignedCraftsDialogView() {
            // Creates the XAML-declared controls, including GridViewVesselList and
            // LookupControlVessel, which are unset before this call completes.
            this.InitializeComponent();
        }
    }
}
