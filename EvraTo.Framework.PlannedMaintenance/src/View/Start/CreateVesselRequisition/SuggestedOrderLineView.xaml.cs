namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for SuggestedOrderLineView.xaml
    /// </summary>
    public partial class SuggestedOrderLineView
    {
        /// <summary>
        /// Initializes a new instance of the SuggestedOrderLineView class.
        /// </summary>
        public SuggestedOrderLineView()
        {
            // Creates the spare grid, its footer text blocks and the buttons from the XAML, so
            // they are only reachable after this call.
            this.InitializeComponent();
        }
    }
}
