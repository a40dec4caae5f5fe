using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonLinkFindingWizard
{
    /// <summary>
    /// Interaction logic for CommonSearchInspectionWizardStepView.xaml
    /// </summary>
    public partial class  CommonSearchInspectionWizardStepView : UserControl
    {
        #region Constructor 

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonSearchInspectionWizardStepView"/> class.
        /// </summary>
        public CommonSearchInspectionWizardStepView()
        {
            // InitializeComponent builds the date pickers, the inspector type combo box, the
            // filter radio buttons and the grid. Their named fields are set only after this call.
            InitializeComponent();
        }

        #endregion Constructor
    }
}
