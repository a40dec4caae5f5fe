using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    /// <summary>
    ///  View Control listing the work orders of inactive components
    /// </summary>
    public partial class InactiveComponentWorkOrdersView : UserControl
    {
        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        public InactiveComponentWorkOrdersView()
        {
            // Builds the work basket grid, its context menu and the additional-columns combo box;
            // any named element is null until this call returns.
            InitializeComponent();
        }
        #endregion
    }
}
