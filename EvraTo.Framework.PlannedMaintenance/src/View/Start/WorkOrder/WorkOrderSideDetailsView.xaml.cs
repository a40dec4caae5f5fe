/*
 * WPF user control code-behind; the constructor loads the XAML layout and adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder
{
    /// <summary>
    /// View
    /// </summary>
    public partial class WorkOrderSideDetailsView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public WorkOrderSideDetailsView()
        {
            // Any code added to this constructor belongs after this call, since named elements are
            // assigned here.
            InitializeComponent();
        }
        #endregion
    }
}
