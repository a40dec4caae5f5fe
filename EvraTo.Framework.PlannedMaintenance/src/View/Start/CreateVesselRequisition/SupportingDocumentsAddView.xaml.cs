namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for SupportingDocumentsAddView.xaml
    /// </summary>
    public partial class SupportingDocumentsAddView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SupportingDocumentsAddView"/> class.
        /// </summary>
        public SupportingDocumentsAddView()
        {
            // Builds the document list, the type combo box and the buttons from the XAML; code
            // touching these named fields must run after this call.
            this.InitializeComponent();
        }
    }
}
