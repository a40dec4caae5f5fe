/*
 * A WPF user control that does nothing in code except build its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.EventLogs
{
    /// <summary>
    /// Interaction logic for VesselEventLogListView.xaml
    /// </summary>
    public partial class VesselEventLogListView : UserControl
    {
        public VesselEventLogListView()
        {
            // Builds the elements and bindings from the XAML; named elements are unset before
            // this.
            InitializeComponent();
        }
    }
}
