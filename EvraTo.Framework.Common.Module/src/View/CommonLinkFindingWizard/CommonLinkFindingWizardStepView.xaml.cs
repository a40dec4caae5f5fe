using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonLinkFindingWizard
{
    /// <summary>
    /// Interaction logic for CommonLinkFindingWizardStepView.xaml
    /// </summary>
    public partial class  CommonLinkFindingWizardStepView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonLinkFindingWizardStepView"/> class.
        /// </summary>
        public CommonLinkFindingWizardStepView()
        {
            // InitializeComponent loads the paired XAML, which holds only a StackPanel of vessel,
            // component and defect presenters. Those names are valid once it returns.
            InitializeComponent();
        }

        #endregion Constructor
    }
}
