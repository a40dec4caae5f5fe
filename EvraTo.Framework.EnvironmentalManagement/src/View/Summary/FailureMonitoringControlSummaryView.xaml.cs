/*
 * Code-behind for a WPF user control whose constructor only loads the paired XAML, which defines
 * what the view shows.
 */
using System.Windows;
using System.Windows.Controls;

using Unity;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

using EvraTo.Framework.Common;
using EvraTo.Framework.Resource;


namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    /// <summary>
    /// Interaction logic for FailureMonitoringControlSummaryView.xaml
    /// </summary>
    public partial class FailureMonitoringControlSummaryView : UserControl
    {
        public FailureMonitoringControlSummaryView()
        {
            // Builds the visual tree declared in the XAML, creating the named elements it
            // declares.
            InitializeComponent();
        }
    }
}
