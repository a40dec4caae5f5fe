/*
 * WPF code-behind for a user control whose constructor only loads its XAML markup and adds no
 * logic.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
    public partial class JobDescriptionWizardStepView : UserControl
    {
        public JobDescriptionWizardStepView()
        {
            // Without this call, none of the XAML-declared content is built.
            InitializeComponent();
        }
    }
}
