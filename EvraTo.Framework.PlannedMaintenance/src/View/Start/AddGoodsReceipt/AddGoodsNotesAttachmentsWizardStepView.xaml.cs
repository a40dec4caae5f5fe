using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddGoodsReceipt
{
    /// <summary>
    /// Interaction logic for AddGoodsNotesAttachmentsWizardStepView.xaml
    /// </summary>
    public partial class AddGoodsNotesAttachmentsWizardStepView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddGoodsNotesAttachmentsWizardStepView"/> class.
        /// </summary>
        public AddGoodsNotesAttachmentsWizardStepView()
        {
            // Builds the controls and bindings declared in the markup; until this runs the view
            // has no content, so any code touching named elements must come after this call.
            InitializeComponent();
        }
    }
}
