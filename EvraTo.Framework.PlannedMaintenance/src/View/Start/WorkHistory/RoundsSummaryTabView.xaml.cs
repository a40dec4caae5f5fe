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
    /// Interaction logic for RoundsSummaryTabView.xaml
    /// </summary>
    public partial class RoundsSummaryTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RoundsSummaryTabView"/> class.
        /// </summary>
        public RoundsSummaryTabView()
        {
            // InitializeComponent builds the scrollable summary groups and both grids from the
            // XAML. Named fields stay null until this call has run.
            this.InitializeComponent();
        }
    }
}
