using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Operations.Timesheet
{
    /// <summary>
    /// Represents the interaction logic for the Timesheet view in the application.
    /// </summary>
    public partial class TimesheetView : UserControl
    {

        #region CONSTRUCTOR        
        
        /// <summary>
        /// Initializes a new instance of the TimesheetView class.
        /// </summary>
        public TimesheetView()
        {
            // InitializeComponent builds the side list, action buttons and vessel grid; every
            // named control, including GridViewVesselDetails and ContextMenuForGrid, is null
            // before it runs.
            InitializeComponent();
        }

        #endregion
    }
}
