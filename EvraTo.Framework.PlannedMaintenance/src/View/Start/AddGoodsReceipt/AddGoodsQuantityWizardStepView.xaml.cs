using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddGoodsReceipt
{
    /// <summary>
    /// Interaction logic for AddGoodsQuantityWizardStepView.xaml
    /// </summary>
    public partial class AddGoodsQuantityWizardStepView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddGoodsQuantityWizardStepView"/> class.
        /// </summary>
        public AddGoodsQuantityWizardStepView()
        {
            // Loads the layout declared in the markup for this step; named elements and bindings
            // exist only after this call returns.
            InitializeComponent();
        }
    }
}
