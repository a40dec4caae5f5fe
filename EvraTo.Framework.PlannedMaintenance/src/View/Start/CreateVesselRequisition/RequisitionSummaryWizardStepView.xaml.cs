/*
 * Code-behind for the summary step of the wizard, a UserControl that adds no fields or handlers
 * and only builds its markup-defined content when created.
 */
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Commands;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.PlannedMaintenance.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for RequisitionSummaryWizardStepView.xaml
    /// </summary>
    public partial class RequisitionSummaryWizardStepView : UserControl
    {
        public RequisitionSummaryWizardStepView()
        {
            // Runs first so the XAML element tree exists before any later code in the control
            // touches it.
            this.InitializeComponent();
        }
    }
   
}
