namespace EvraTo.Framework.Vessel.View.Start.DaughterCraft.CraftSummary {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CraftSummaryWorkOrdersDialogView.xaml
    /// </summary>
    public partial class CraftSummaryWorkOrdersDialogView : UserControl {
        /// <summary>
        /// Initializes a new instance of the <see cref="CraftSummaryWorkOrdersDialogView"/> class.
        /// </summary>
        public CraftSummaryWorkOrdersDialogView() {
            // Builds the named elements declared in the XAML, so fields such as
            // GridViewWorkOrderList and ButtonDue stay null until this call returns.
            this.InitializeComponent();
        }
    }
}
