namespace EvraTo.Framework.Inspection.View.Start.InspectionComponent
{      
    /// <summary>
    /// Interaction logic for InspectionComponentStartView.xaml
    /// </summary>
    public partial class InspectionComponentStartView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InspectionComponentStartView"/> class.
        /// </summary>
        public InspectionComponentStartView()
        {
            // InitializeComponent loads the start view's markup, so named elements and bindings
            // exist only once it has returned.
            InitializeComponent();
        }
    }
}
