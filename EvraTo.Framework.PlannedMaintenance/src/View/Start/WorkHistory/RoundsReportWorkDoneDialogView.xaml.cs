using Unity;
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for RoundsReportWorkDoneDialogView.xaml
    /// </summary>
    public partial class RoundsReportWorkDoneDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RoundsReportWorkDoneDialogView"/> class.
        /// </summary>
        public RoundsReportWorkDoneDialogView()
        {
            // InitializeComponent builds the work order details, parameters, remarks box and
            // Finish and Cancel buttons from the XAML. Code that uses these named elements must
            // run after this call.
            InitializeComponent();
        }
    }
}
