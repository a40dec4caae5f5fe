namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for SelectedServicesView.xaml
    /// </summary>
    public partial class SelectedServicesView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedServicesView"/> class.
        /// </summary>
        public SelectedServicesView()
        {
            // Loads the toolbar and tree list from the XAML; TreeListViewOrderServicesLine and its
            // columns do not exist before this call returns.
            this.InitializeComponent();
        }
    }
}
