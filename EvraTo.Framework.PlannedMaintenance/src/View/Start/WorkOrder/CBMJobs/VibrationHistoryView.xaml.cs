/*
 * Code-behind for a user control whose content and layout come entirely from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.CBMJobs
{
    /// <summary>
    /// Interaction logic for VibrationHistoryView.xaml
    /// </summary>
    public partial class VibrationHistoryView : System.Windows.Controls.UserControl
    {
        public VibrationHistoryView()
        {
            // Builds the visual tree declared in the markup; the class adds no behaviour of its
            // own.
            InitializeComponent();
        }
    }
}
