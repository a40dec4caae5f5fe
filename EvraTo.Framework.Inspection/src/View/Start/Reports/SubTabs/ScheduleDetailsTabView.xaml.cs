/*
 * Code-behind with no logic; the paired XAML defines the control.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Reports.SubTabs
{
    public partial class ScheduleDetailsTabView : UserControl
    {
        public ScheduleDetailsTabView()
        {
            // Creates the elements declared in that XAML.
            InitializeComponent();
        }
    }
}
