/*
 * Code-behind for a WPF user control; the constructor only loads the paired XAML, so layout and
 * any bindings live in markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
	/// <summary>
	/// Interaction logic for RiskAssessmentWizardStepView.xaml
	/// </summary>
	public partial class RiskAssessmentWizardStepView : UserControl
	{
        #region Constructors
        public RiskAssessmentWizardStepView()
        {
            // Any code added to this constructor must come after this call, since the XAML
            // elements exist only once it has run.
            InitializeComponent();
        }
        #endregion
	}
}
