/*
 * Code-behind for a wizard step, a UserControl with no members of its own whose only work is
 * loading its XAML-defined layout when constructed.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using Telerik.Windows.Controls;
namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for RequisitionNotesAttachmentsWizardStepView.xaml
    /// </summary>
    public partial class RequisitionNotesAttachmentsWizardStepView : UserControl
    {
        public RequisitionNotesAttachmentsWizardStepView()
        {
            // Loads the compiled XAML; any named elements stay null until this call returns.
            this.InitializeComponent();
        }
    }
}
