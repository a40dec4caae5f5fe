/*
 * Code-behind for a WPF user control; construction only loads its XAML-defined layout, with no
 * extra logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for LogsTabView.xaml
    /// </summary>
    public partial class LogsTabView : UserControl
    {
        public LogsTabView()
        {
            InitializeComponent();
        }
    }
}
