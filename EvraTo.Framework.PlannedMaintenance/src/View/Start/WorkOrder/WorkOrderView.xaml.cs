/*
 * Code-behind for a WPF user control built entirely from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder
{
    /// <summary>
    /// View
    /// </summary>
    public partial class WorkOrderView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public WorkOrderView()
        {
            // Builds the element tree from markup; without it the control shows nothing.
            InitializeComponent();
        }
        #endregion
    }
}
