/*
 * WPF code-behind whose single constructor only loads the user control's XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrderReschedule
{
    /// <summary>
    /// Interaction logic for RiskAssessmentWizardStepView.xaml
    /// </summary>
    public partial class RiskAssessmentWizardStepView : UserControl
    {
        #region Public Methods

        public RiskAssessmentWizardStepView()
        {
            // InitializeComponent is generated from the XAML and creates the elements it declares;
            // any code added here must follow it.
            InitializeComponent();
        }

        #endregion Public Methods
    }
}
