/*
 * Code-behind for a WPF user control whose visible content is declared in the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for ApproveHoursRequestTabView.xaml
    /// </summary>
    public partial class ApproveHoursRequestTabView : UserControl
    {
        public ApproveHoursRequestTabView()
        {
            // Loads the XAML element tree; skipping this call leaves the control empty.
            InitializeComponent();
        }
    }
}
