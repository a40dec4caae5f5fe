using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Operations.Timesheet
{
    /// <summary>
    /// UI code behind file of the AddEditCrewTimesheetView
    /// </summary>
    public partial class AddEditCrewTimesheetView : UserControl
    {
        /// <summary>
        /// Defines AddEditCrewTimesheetView
        /// </summary>
        public AddEditCrewTimesheetView()
        {
            // InitializeComponent must run first; it builds the grid and bindings from the XAML,
            // and no named element exists before this call returns.
            this.InitializeComponent();
        }
    }
}
