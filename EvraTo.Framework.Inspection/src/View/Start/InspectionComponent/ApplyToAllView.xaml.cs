namespace EvraTo.Framework.Inspection.View.Start.InspectionComponent
{
    /// <summary>
    /// Interaction logic for ApplyToAllView.xaml
    /// </summary>
    public partial class ApplyToAllView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplyToAllView"/> class.
        /// </summary>
        public ApplyToAllView()
        {
            // InitializeComponent builds the visual tree from the markup; any constructor code
            // touching named elements must follow it.
            InitializeComponent();
        }
    }
}
