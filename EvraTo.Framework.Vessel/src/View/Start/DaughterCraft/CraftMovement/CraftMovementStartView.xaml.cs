namespace EvraTo.Framework.Vessel.View.Start.DaughterCraft.CraftMovement {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CraftMovementStartView.xaml
    /// </summary>
    public partial class CraftMovementStartView : UserControl {
        /// <summary>
        /// Initializes a new instance of the <see cref="CraftMovementStartView"/> class.
        /// </summary>
        public CraftMovementStartView() {
            // Loads the XAML tree; the named grids, buttons and progress bar used for craft
            // movement exist only after this call.
            this.InitializeComponent();
        }
    }
}
