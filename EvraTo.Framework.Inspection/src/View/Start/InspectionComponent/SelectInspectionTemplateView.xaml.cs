namespace EvraTo.Framework.Inspection.View.Start.InspectionComponent
{
    /// <summary>
    /// Interaction logic for SelectInspectionTemplateView.xaml
    /// </summary>
    public partial class SelectInspectionTemplateView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectInspectionTemplateView"/> class.
        /// </summary>
        public SelectInspectionTemplateView()
        {
            // Loads the template selection markup; elements it declares are null until this call
            // completes.
            InitializeComponent();
        }
    }
}
