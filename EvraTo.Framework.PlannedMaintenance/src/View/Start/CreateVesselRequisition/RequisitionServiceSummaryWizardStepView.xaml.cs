#region Using Directives

using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Representsthe Requisition Service Summary Wizard Step View.
    /// </summary>
    public partial class RequisitionServiceSummaryWizardStepView : UserControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public RequisitionServiceSummaryWizardStepView()
        {
            // Builds the summary layout from the XAML, including the header presenter and order
            // line grid; code touching any named element must run after this call.
            this.InitializeComponent();
        }
    }
}
