using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonLinkFindingWizard
{
    /// <summary>
    /// Interaction logic for CommonLinkFindingWizardView.xaml
    /// </summary>
    public partial class  CommonLinkFindingWizardView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonLinkFindingWizardView"/> class.
        /// </summary>
        public CommonLinkFindingWizardView()
        {
            // InitializeComponent creates StatusTabControlSteps, the VWizardControl that is this
            // view's whole content. Nothing can reach the wizard before this call.
            InitializeComponent();
        }

        #endregion Constructor
    }
}
