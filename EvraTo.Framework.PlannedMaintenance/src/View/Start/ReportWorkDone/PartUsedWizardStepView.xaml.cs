/*
 * Code-behind for a WPF user control whose constructor only loads the paired markup, so any
 * behaviour of this step lives outside this class.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for PartUsedWizardStepView.xaml
    /// </summary>
    public partial class PartUsedWizardStepView : UserControl
    {
        public PartUsedWizardStepView()
        {
            InitializeComponent();
        }
    }
}
