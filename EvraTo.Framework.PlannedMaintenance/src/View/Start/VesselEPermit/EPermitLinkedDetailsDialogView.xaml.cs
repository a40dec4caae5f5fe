namespace EvraTo.Framework.PlannedMaintenance.View.Start.VesselEPermit
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for <see cref="EPermitLinkedDetailsDialogView" /> XAML.
    /// </summary>
    public partial class EPermitLinkedDetailsDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EPermitLinkedDetailsDialogView" /> class.
        /// </summary>
        public EPermitLinkedDetailsDialogView()
        {
            // Builds the element tree from the XAML. Named fields such as
            // ContentPresenterVesselDetails and ButtonClose stay null until this call returns.
            this.InitializeComponent();
        }
    }
}
