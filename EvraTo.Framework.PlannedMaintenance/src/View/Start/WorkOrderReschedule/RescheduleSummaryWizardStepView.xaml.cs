/*
 * WPF code-behind for a user control; it adds no logic of its own and only loads the layout
 * declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrderReschedule
{
    /// <summary>
    /// Interaction logic for RescheduleSummaryWizardStepView.xaml
    /// </summary>
    public partial class RescheduleSummaryWizardStepView : UserControl
    {
        #region Public Methods

        public RescheduleSummaryWizardStepView()
        {
            // InitializeComponent builds the elements declared in the XAML, so they do not exist
            // until it has run.
            InitializeComponent();
        }

        #endregion Public Methods
    }
}
