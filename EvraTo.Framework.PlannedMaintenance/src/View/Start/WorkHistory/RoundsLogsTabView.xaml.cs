using Unity;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for RoundsLogsTabView.xaml
    /// </summary>
    public partial class RoundsLogsTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RoundsLogsTabView"/> class.
        /// </summary>
        public RoundsLogsTabView()
        {
            // InitializeComponent creates the audit log grid and its columns from the XAML. The
            // view has no other setup, so code reaching the grid must wait for this call.
            this.InitializeComponent();
        }
    }
}
