#region Using Directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.VesselDashboard
{
    /// <summary>
    /// Vessel dashboard view.
    /// </summary>
    public partial class VesselDashboardView : UserControl
    {
        /// <summary>
        /// Vessel dashboard view constructor.
        /// </summary>
        public VesselDashboardView()
        {
            // Creates every named dashboard element, including both data bars and the application
            // grid. Code touching them must follow this call.
            this.InitializeComponent();
        }
    }
}
