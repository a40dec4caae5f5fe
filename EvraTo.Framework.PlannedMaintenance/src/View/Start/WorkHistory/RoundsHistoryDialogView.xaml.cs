using Unity;
using Telerik.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for RoundsHistoryDialogView.xaml
    /// </summary>
    public partial class RoundsHistoryDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RoundsHistoryDialogView"/> class.
        /// </summary>
        public RoundsHistoryDialogView()
        {
            // InitializeComponent builds the header presenters, the tab control and the cancel
            // button from the XAML. Named elements stay null until it has run.
            this.InitializeComponent();
        }
    }
}
