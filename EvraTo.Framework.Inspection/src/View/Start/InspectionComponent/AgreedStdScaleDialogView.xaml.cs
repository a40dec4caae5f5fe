namespace EvraTo.Framework.Inspection.View.Start.InspectionComponent
{
    /// <summary>
    /// Interaction logic for AgreedStdScaleDialogView.xaml
    /// </summary>
    public partial class AgreedStdScaleDialogView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AgreedStdScaleDialogView"/> class.
        /// </summary>
        public AgreedStdScaleDialogView()
        {
            // InitializeComponent loads the markup for this dialog; named elements and bindings
            // declared there are unavailable until it has run.
            InitializeComponent();
        }
    }
}
