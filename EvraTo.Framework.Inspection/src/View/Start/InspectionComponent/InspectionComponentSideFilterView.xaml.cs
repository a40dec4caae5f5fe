namespace EvraTo.Framework.Inspection.View.Start.InspectionComponent
{
    /// <summary>
    /// View part of inspection component.
    /// Interaction logic for InspectionComponentSideFilterView.xaml
    /// </summary>
    public partial class InspectionComponentSideFilterView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InspectionComponentSideFilterView"/> class.
        /// </summary>
        public InspectionComponentSideFilterView()
        {
            // The side filter's controls and bindings come from the markup loaded here; code that
            // reads them belongs after this call.
            InitializeComponent();
        }
    }
}
