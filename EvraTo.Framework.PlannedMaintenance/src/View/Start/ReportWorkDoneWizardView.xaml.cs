/*
 * Code-behind for a wizard-style user control. Its constructor only calls InitializeComponent,
 * which builds the control tree declared in the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start
{
    /// <summary>
    /// Interaction logic for ReportWorkDoneWizardView.xaml
    /// </summary>
    public partial class ReportWorkDoneWizardView : UserControl
    {
        public ReportWorkDoneWizardView()
        {
            this.InitializeComponent();
        }
    }
}
