namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for SelectedOrderLinesView.xaml
    /// </summary>
    public partial class SelectedOrderLinesView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedOrderLinesView"/> class.
        /// </summary>
        public SelectedOrderLinesView()
        {
            // Builds the order line grid and its select column from the XAML; any code that reads
            // GridViewOrderLines or the remove button must come after this call.
            this.InitializeComponent();
        }
    }
}
