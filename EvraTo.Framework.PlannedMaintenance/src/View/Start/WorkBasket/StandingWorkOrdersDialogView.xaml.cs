using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    /// <summary>
    ///  View Control for closing the Standing Work Orders alert Popup
    /// </summary>
    public partial class StandingWorkOrdersDialogView : UserControl
    {
        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        public StandingWorkOrdersDialogView()
        {
            // Builds the checkbox grid, the side details panel and the reopen and close buttons;
            // touching any named element before this call will fail.
            InitializeComponent();
        }
        #endregion
    }
}
