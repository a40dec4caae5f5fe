using Unity;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for RejectedRWDDialogView.xaml
    /// </summary>
    public partial class RejectedRWDDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RejectedRWDDialogView"/> class.
        /// </summary>
        public RejectedRWDDialogView()
        {
            // InitializeComponent builds the tree from the XAML and hooks
            // GridViewRejectedRWDList_FilterOperatorsLoading to the grid, so that handler must
            // keep its name and signature. The named parts such as the grid and its header
            // counters exist only after this call.
            this.InitializeComponent();
        }

        /// <summary>
        /// Handles the FilterOperatorsLoading event of the GridViewRejectedRWDList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FilterOperatorsLoadingEventArgs"/> instance containing the event data.</param>
        private void GridViewRejectedRWDList_FilterOperatorsLoading(object sender, FilterOperatorsLoadingEventArgs e)
        {
        }
    }
}
